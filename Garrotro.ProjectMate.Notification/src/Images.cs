/*
 * Loads the notification bitmap and tray icon once from assembly resources tied to the Images
 * type.
 */
using System.Drawing;

namespace Garrotro.ProjectMate.Notification
{
    internal sealed class Images
    {
        //exports
        public static readonly Image NotificationImage = new Bitmap(typeof(Images), "pjm5_nt.PNG");
        public static readonly Icon[] NotificationIcons = { new Icon(typeof(Images), "pjm5_nt.ico") };

        private Images()
        {
        }
    }
}
