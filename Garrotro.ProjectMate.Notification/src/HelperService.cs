/*
 * Loads notification settings from the application's base XML document and answers lookups for
 * image indexes, schema URIs and navigation targets. The constructor runs Init, FillLinks and
 * FillReminderImageIndexes in that order, so the grid bitmap, the type-to-URI table and both
 * class-keyed dictionaries are filled before any getter is used. Document class names are resolved
 * to short class codes once, at construction, and those codes key the two dictionaries. Other code
 * in the document reaches it through Singleton<HelperService>.Instance.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.WonderBar;

namespace Garrotro.ProjectMate.Notification
{
	public class HelperService
	{
		public HelperService()
		{
			Init();
			FillLinks();
			FillReminderImageIndexes();
		}

		/// <summary>
		/// Bitmap from the last image-list entry whose type is "rule"; it stays null when no such
		/// entry is configured.
		/// </summary>
		private Bitmap imagesGrid;
		/// <summary>
		/// Maps an xsd-scheme type attribute to its resolved Uri; Hashtable.Add throws
		/// ArgumentException if two entries share a type.
		/// </summary>
		private Hashtable dataSchemes = new Hashtable();

		/// <summary>
		/// Document class code to the navigator index that SelectLink selects.
		/// </summary>
		private Dictionary<short, int> links = new Dictionary<short, int>();
		/// <summary>
		/// Document class code to the image index used for reminder events.
		/// </summary>
		private Dictionary<short, int> reminderImageIndexes = new Dictionary<short, int>();


		/// <summary>
		/// If the root has no notification element, both the bitmap and the scheme table stay
		/// empty; entries missing either the path or the type attribute are skipped.
		/// </summary>
		private void Init()
		{
			XmlDocument document = Adf.Resolver.GetXmlDocument(Adf.App.BaseUri);
			XmlNode root = document.DocumentElement;			
			XmlNode notification = root.SelectSingleNode("notification");
			if (notification != null)
			{
				XmlNodeList nodeCollection = notification.SelectNodes(".//image-list");
				foreach (XmlNode image in nodeCollection)
				{
					if (image.Attributes["path"] != null && image.Attributes["type"] != null)
					{
						if (image.Attributes["type"].Value == "rule")
						{
							imagesGrid = Adf.Resolver.GetBitmap(Adf.App.BaseUri, image.Attributes["path"].Value);
						}
					}
				}

				nodeCollection = notification.SelectNodes(".//xsd-scheme");
				foreach (XmlNode scheme in nodeCollection)
				{
					if (scheme.Attributes["path"] != null && scheme.Attributes["type"] != null)
					{
						Uri uri = Adf.Resolver.ResolveUri(Adf.App.BaseUri, scheme.Attributes["path"].Value);
						dataSchemes.Add(scheme.Attributes["type"].Value, uri);
					}
				}
			}
		}

		public Bitmap GridImages
		{
			get { return imagesGrid; }
		}


		/// <summary>
		/// Returns null both for an unknown type and when Init found no notification element;
		/// LoadRules treats null as nothing to load.
		/// </summary>
		public Uri GetDataSchemeUri(string type)
		{
			if (dataSchemes.ContainsKey(type))
			{
				return dataSchemes[type] as Uri;
			}
			return null;
		}

		public int GetNotificationImageIndex(NotificationKey key)
		{
			return 0;
		}

		/// <summary>
		/// Subscription events map to 0; reminder events go through reminderImageIndexes, so a
		/// reminder on a Pjm5.Issue document gives 10, and a class not in the table falls through
		/// to 0.
		/// </summary>
		public int GetNotificationEventImageIndex(NotificationEventType type, DocumentKey key)
		{
			if (type == NotificationEventType.SubscriptionEvent)
			{
				return 0;
			}
			else if (type == NotificationEventType.ReminderEvent)
			{
                if (reminderImageIndexes.ContainsKey(key.DocumentClass))
                {
                    return reminderImageIndexes[key.DocumentClass];
                }
			}
			return 0;
		}

		public int GetDocumentImageIndex(DocumentKey key)
		{
			return 0;
		}


		/// <summary>
		/// Classes missing from links fall back to index 0, e.g. a Pjm5.Project event, while a
		/// Pjm5.Issue event selects index 4.
		/// </summary>
		public void SelectLink(NotificationEvent e)
		{
            int idx = 0;
            if (links.ContainsKey(e.Document.DocumentClass))
            {
                idx = links[e.Document.DocumentClass];
            }
            NavigateLink(idx);		
		}

		private void NavigateLink(int idx)
		{
			// The cast to FrameWindowBase throws InvalidCastException if the main window is
			// another type, whereas the as-cast to WonderBar only yields null.
			WonderBar navigator = ((FrameWindowBase)Adf.App.WindowManager.MainWindow).Navigator as WonderBar;
			if (navigator != null)
			{
				navigator.SelectedIndex = idx;
			}
			// Runs whether or not a navigator was found, so the tray icon is restored even when no
			// selection changed.
			Adf.App.NotifyIcon.Restore();
		}

		private void FillLinks()
		{
            // Dictionary.Add throws if GetClass returns the same code for two names, so each
            // listed class must resolve to a distinct code.
            links.Add(Adf.App.DocumentManager.GetClass("Pjm5.TimeEntry"), 0);
            links.Add(Adf.App.DocumentManager.GetClass("Pjm5.Expense"), 0);
            links.Add(Adf.App.DocumentManager.GetClass("Pjm5.Task"), 1);
            links.Add(Adf.App.DocumentManager.GetClass("Pjm5.TaskRequest"), 2);
            links.Add(Adf.App.DocumentManager.GetClass("Pjm5.ServiceRequest"), 3);
            links.Add(Adf.App.DocumentManager.GetClass("Pjm5.Issue"), 4);
		}

        private void FillReminderImageIndexes()
        {
            reminderImageIndexes.Add(Adf.App.DocumentManager.GetClass("Pjm5.TimeEntry"), 8);
            reminderImageIndexes.Add(Adf.App.DocumentManager.GetClass("Pjm5.Expense"), 9);
            reminderImageIndexes.Add(Adf.App.DocumentManager.GetClass("Pjm5.Issue"), 10);
            reminderImageIndexes.Add(Adf.App.DocumentManager.GetClass("Pjm5.Task"), 11);
            reminderImageIndexes.Add(Adf.App.DocumentManager.GetClass("Pjm5.TaskRequest"), 12);
            reminderImageIndexes.Add(Adf.App.DocumentManager.GetClass("Pjm5.ServiceRequest"), 13);
            reminderImageIndexes.Add(Adf.App.DocumentManager.GetClass("Pjm5.Project"), 14);
            reminderImageIndexes.Add(Adf.App.DocumentManager.GetClass("Pjm5.Invoice"), 15);
            reminderImageIndexes.Add(Adf.App.DocumentManager.GetClass("Pjm5.Statement"), 16);
            reminderImageIndexes.Add(Adf.App.DocumentManager.GetClass("Adf.Employee"), 17);
        }
	}
}
