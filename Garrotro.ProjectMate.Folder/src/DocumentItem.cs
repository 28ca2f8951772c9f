/*
 * Moves document files between the ProjectMate database and the local disk, and builds their file
 * names from folder templates. A single shared DocumentItem instance downloads stored version data
 * into a per-folder working directory, writes Office properties, marks saved versions read-only
 * and logs each read. Editable copies are tracked in the static OpenedDocuments list, which is
 * saved to a file and reloaded in the next session. Uploads check the folder size limit, find or
 * create the item record by file name, then stream the file into the newest DocumentVersion row.
 * Batch imports share the _stop, _showExistingMessage and _copyDialog fields, so a cancel or a
 * declined overwrite prompt ends the rest of the batch.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.Folder;
using Garrotro.ProjectMate.Folder.Data;

using DSOFile;

namespace Garrotro.ProjectMate.Folder
{
	/// <summary>
	/// Singleton reached through Instance, since the constructor is private; static members can be
	/// used without it.
	/// </summary>
	public class DocumentItem
	{
		private static DocumentItem _instance = null;
		/// <summary>
		/// Loaded lazily by OpenedDocuments and kept for the life of the process.
		/// </summary>
		private static UpdatedDocumentCollection _openedDocuments;
		/// <summary>
		/// Set by the progress dialog's Cancel event or by a "No" answer in GetExistingDocument;
		/// every import loop checks it before each file and stops when it is set.
		/// </summary>
		private bool _stop = false;
		/// <summary>
		/// When true, overwriting an existing file asks the user first; it becomes false once the
		/// user ticks the apply-for-all option.
		/// </summary>
		private bool _showExistingMessage = true;
		/// <summary>
		/// Progress dialog of the batch import now running, or null for a single-item import.
		/// </summary>
		private ICopyProgress _copyDialog;

		private DocumentItem()
		{ }

		public static DocumentItem Instance
		{
			get
			{
				if ( _instance == null )
					_instance = new DocumentItem();
				return _instance;
			}
		}

		/// <summary>
		/// Picks the version the name is built for. When the current user has the item checked out,
		/// the highest DocumentVersion row is used only if it already holds data (DataLength not
		/// null); otherwise LatestVersion is used.
		/// </summary>
		public static string GetFileNameByTemplate( IDataItem document )
		{
			int version = (int)document[ "LatestVersion" ];
			if ( document.State == DocumentState.LockedForEdit && document[ "CheckedOutBy" ].Equals( App.Session.User.ID ) )
			{
				// Sorted descending, so row 0 is the highest version, which is the working version
				// while the item is checked out.
				DataView vDocVersion = new DataView( document.DataSet.Tables[ "DocumentVersion" ], String.Empty, "[Version] DESC", DataViewRowState.CurrentRows );
				if ( vDocVersion[0][ "DataLength" ] != DBNull.Value )
					version = (int)vDocVersion[0][ "Version" ];
			}

			return GetFileNameByTemplate( document, version );
		}

		/// <summary>
		/// Returns the text from the first occurrence of targetString up to and including the next
		/// '}', or an empty string when targetString is absent. For "A{Date:yyyy}B" and "{Date:" it
		/// returns "{Date:yyyy}".
		/// </summary>
		private static string GetSubstrWithStatement( string sourceString , string targetString)
		{
			string resultString = string.Empty;

			if ( sourceString.Contains( targetString ) )
			{
				int startIndex = sourceString.IndexOf( targetString );
				int endIndex = 0;

				// endIndex counts characters from startIndex until the closing brace is reached.
				for ( ; ; endIndex++)
				{
					if ( sourceString[ startIndex + endIndex ] == '}' )
						break;
				}
				// Adds one so the closing brace is part of the returned text.
				endIndex = endIndex + 1;

				string neededSubstrWithStatement = sourceString.Substring( startIndex, endIndex );

				resultString = neededSubstrWithStatement;

				return resultString;
			}

			return resultString;	
		}

		/// <summary>
		/// Builds a file name from the folder's FileTemplate by replacing placeholder tokens in
		/// turn, then appends the original extension and passes the result through
		/// Utils.GetValidFileName. Example: template "{FileAs}_v{Version}", FileName "report.docx",
		/// FileAs "Report", version 3 gives "Report_v3.docx". When the folder has no template, the
		/// stored FileName is returned unchanged.
		/// </summary>
		public static string GetFileNameByTemplate( IDataItem document, int version )
		{
			string result = document[ "FileName" ].ToString();

			Folder folder = Folder.GetFolder( (int)document[ "FolderID" ] );

			if ( string.IsNullOrEmpty( folder.FileTemplate ) )
			{
				return result;
			}

			// The extension is taken from the stored name and added back at the end, so templates
			// never need to contain it.
			string extension = Path.GetExtension( result );

			// Filtered to the requested version; row 0 supplies the creation date and author for
			// the version tokens.
			DataView documentVersionDataView = new DataView( document.DataSet.Tables[ "DocumentVersion" ], String.Format( "[Version]={0}", version ), String.Empty, DataViewRowState.CurrentRows );

			result = folder.FileTemplate.Replace( "{FileName}", Path.GetFileNameWithoutExtension(result) );
			result = result.Replace( "{Version}", version.ToString() );
			result = result.Replace( "{FileAs}", document[ "FileAs" ].ToString() );
			result = result.Replace( "{Folder}", folder.FileAs );

			// Matches "{Folder_Up:n}" with n from 1 to 9. Each pass replaces every copy of the
			// first matched token, so the loop ends once no such token remains.
			Regex regEx = new Regex( @"\w*\{Folder_Up:(?<index>[1-9])\}\w*", RegexOptions.Compiled );
			while ( regEx.IsMatch( result ) )
			{
				int index = Convert.ToInt32( regEx.Match( result ).Result( "${index}" ) );

				// Index 1 means the parent folder, and each step above 1 goes one level higher;
				// index 2 gives Parent.Parent. An ancestor beyond the root gives an empty name.
				Folder cFolder = folder.Parent;
				for ( int i = 1; i < index; i++ )
				{
					if ( cFolder != null )
						cFolder = cFolder.Parent;
				}

				string folderName = cFolder != null ? cFolder.FileAs : string.Empty;
				result = result.Replace( string.Format( "{{Folder_Up:{0}}}", index ), folderName );
			}

			// "{Version_Date}" uses the short date pattern "d". It is checked separately, because
			// it does not contain "{Version_Date:" and so never matches the formatted form below.
			if ( result.Contains( "{Version_Date}" ) )
			{
				DateTime created = (DateTime)documentVersionDataView[ 0 ][ "Created" ];
				result = result.Replace( "{Version_Date}", created.ToString( "d" ) );
			}

			// For "{Version_Date:fmt}", the token is rewritten to "{0:fmt}" and formatted with the
			// version's creation date. Only the format of the first such token is used; identical
			// copies are replaced as well.
			if ( result.Contains( "{Version_Date:" ) )
			{
				DateTime created = (DateTime)documentVersionDataView[ 0 ][ "Created" ];

				string versionDatestrSubstrWithStatement = GetSubstrWithStatement( result, "{Version_Date:" );
				result = result.Replace( versionDatestrSubstrWithStatement, string.Format( versionDatestrSubstrWithStatement.Replace( "{Version_Date:", "{0:" ), created ) );
			}

			if ( result.Contains( "{Author}" ) )
			{
				// Looks up the name of the employee whose UserID created this version; the
				// {Author_Code} block below does the same lookup for the employee code.
				string author = Garrotro.Adf.App.ComboDataSources.LookUp( "Employee", "Name", String.Format( "UserID={0}", documentVersionDataView[ 0 ][ "CreatedBy" ] ) ).ToString();
				result = result.Replace( "{Author}", author );
			}

			if ( result.Contains( "{Author_Code}" ) )
			{
				string author = Garrotro.Adf.App.ComboDataSources.LookUp( "Employee", "Code", String.Format( "UserID={0}", documentVersionDataView[ 0 ][ "CreatedBy" ] ) ).ToString();
				result = result.Replace( "{Author_Code}", author );
			}
			// The document card is loaded at most once, by whichever of the {State}, {Number} or
			// {Date} blocks needs it first, and is then shared by the others.
			IDataItem documentCard = null;

			if ( result.Contains( "{State}" ) )
			{
				if ( documentCard == null )
					documentCard = App.DocumentManager.Documents[ "Pjm5.DocumentCard" ].GetInfoByID( document[ "DocumentCardID" ] );
				// Maps the card state to a word: New gives Draft, InEditing gives RedLine,
				// LockedForEdit gives Final. Any other state leaves the {State} token in the name.
				switch ( documentCard.State )
				{
					case DocumentState.New:
						result = result.Replace( "{State}", "Draft" );
						break;
					case DocumentState.InEditing:
						result = result.Replace( "{State}", "RedLine" );
						break;
					case DocumentState.LockedForEdit:
						result = result.Replace( "{State}", "Final" );
						break;
				}
			}

			// A card with no number replaces the token with nothing, so the template's surrounding
			// text stays.
			if ( result.Contains( "{Number}" ) )
			{
				if ( documentCard == null )
					documentCard = App.DocumentManager.Documents[ "Pjm5.DocumentCard" ].GetInfoByID( document[ "DocumentCardID" ] );
				if ( documentCard[ "Number" ] != DBNull.Value )
				{
					result = result.Replace( "{Number}", documentCard[ "Number" ].ToString() );
				}
				else
				{
					result = result.Replace( "{Number}", String.Empty );
				}
			}
			if ( result.Contains( "{Date}" ) )
			{
				if ( documentCard == null )
					documentCard = App.DocumentManager.Documents[ "Pjm5.DocumentCard" ].GetInfoByID( document[ "DocumentCardID" ] );
				if ( documentCard[ "Date" ] != DBNull.Value )
				{
					DateTime dateOnDocument = (DateTime)documentCard[ "Date" ];
					result = result.Replace( "{Date}", dateOnDocument.ToString( "d" ) );
				}
				else
				{
					result = result.Replace( "{Date}", String.Empty );
				}
			}

			// Like {Version_Date:fmt} but uses the card's Date, and only the first token's format
			// is used.
			if ( result.Contains( "{Date:" ) )
			{
				if ( documentCard == null )
					documentCard = App.DocumentManager.Documents[ "Pjm5.DocumentCard" ].GetInfoByID( document[ "DocumentCardID" ] );
				if ( documentCard[ "Date" ] != DBNull.Value )
				{
					DateTime dateOnDocument = (DateTime)documentCard[ "Date" ];

					string dateOnDocumentSubstrWithStatement = GetSubstrWithStatement( result, "{Date:" );
					result = result.Replace( dateOnDocumentSubstrWithStatement, string.Format( dateOnDocumentSubstrWithStatement.Replace( "{Date:", "{0:" ), dateOnDocument ) );
				}
				else
				{
					// Without a date, the token becomes "{0:fmt}" and is formatted with an empty
					// string, which removes it from the name.
					result = result.Replace( "{Date:", "{0:" );
					result = string.Format( result, string.Empty );
				}
			}

			result = String.Format( "{0}{1}", result, extension );
			return Garrotro.Adf.Utils.GetValidFileName( result );
		}

		/// <summary>
		/// Loads the list of edited local copies from LastSessionOpenedDocuments.xml in the user's
		/// application data folder on first access. When the file is missing, or fails to load, a
		/// new empty list bound to the same path is used; a load failure also shows a message to
		/// the user.
		/// </summary>
		public static UpdatedDocumentCollection OpenedDocuments
		{
			get
			{
				if ( _openedDocuments == null )
				{
					string filePath = Path.Combine( App.UserAppDataPath, "LastSessionOpenedDocuments.xml" );

                    try
                    {
						if (File.Exists(filePath))
						{
							_openedDocuments = (UpdatedDocumentCollection)Garrotro.Adf.Utils.DeserializeObject( typeof( UpdatedDocumentCollection ), filePath );
							// The path is set again after loading, so later saves write back to
							// the same file.
							_openedDocuments.Path = filePath;
							_openedDocuments.Refetch();
							_openedDocuments.ClearCash( false );
						}
                    }
                    catch
					{
						App.ShowMessage( Properties.Resources.OpenedDocumentsFileIsBroken );
						_openedDocuments = null;
					}

                    if (_openedDocuments == null)
                        _openedDocuments = new UpdatedDocumentCollection(filePath);
				}
				return _openedDocuments;
			}
		}

		/// <summary>
		/// Runs the read-access stored procedure for the item. Its result is discarded, so the only
		/// outcome seen here is whether the call throws.
		/// </summary>
		public void CheckReadAccess( object id )
		{
			using ( IDbConnection connection = App.Session.CreateConnection() )
			{
				connection.Open();
				using ( AdfCommand command = App.DataManager.GetCommand( "pjm5DocumentItemCheckReadAccess" ) )
				{
					command.Connection = (AdfConnection)connection;
					command.Parameters[ "@ID" ].Value = id;

					command.ExecuteNonQuery();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Same as CheckReadAccess but for edit rights. It does nothing when id is DBNull, as for
		/// an item not yet saved.
		/// </summary>
		public void CheckEditAccess( object id )
		{
			if ( id != DBNull.Value )
			{
				using ( IDbConnection connection = App.Session.CreateConnection() )
				{
					connection.Open();
					using ( AdfCommand command = App.DataManager.GetCommand( "pjm5DocumentItemCheckEditAccess" ) )
					{
						command.Connection = (AdfConnection)connection;
						command.Parameters[ "@ID" ].Value = id;

						command.ExecuteNonQuery();
					}
					connection.Close();
				}
			}
		}

		/// <summary>
		/// Returns the folder's working folder when one is set and exists. Otherwise it returns
		/// "&lt;user app data&gt;\ProjectMate Folders\&lt;folderID&gt;" and creates both
		/// directories when they are missing.
		/// </summary>
		internal string GetFolderPath( object folderID )
		{
			string folderPath = string.Empty;

			Folder folder = Folder.GetFolder( (int)folderID );
			string workingFolder = folder.WorkingFolder;

			if ( !String.IsNullOrEmpty( workingFolder ) )
			{
				if ( Directory.Exists( workingFolder ) )
				{
					folderPath = workingFolder;
				}
			}

			if ( String.IsNullOrEmpty( folderPath ) )
			{
				string version = App.Version.ToString();

				folderPath = App.UserAppDataPath;
				// When the app data path ends with the application's version text, that suffix is
				// cut, so the fallback folder does not depend on the version.
				if ( folderPath.EndsWith( version ) )
				{
					folderPath = folderPath.Substring( 0, folderPath.Length - version.Length );
				}

				folderPath = Path.Combine( folderPath, "ProjectMate Folders" );
				if ( !Directory.Exists( folderPath ) )
					Directory.CreateDirectory( folderPath );

				folderPath = Path.Combine( folderPath, folderID.ToString() );
				if ( !Directory.Exists( folderPath ) )
					Directory.CreateDirectory( folderPath );
			}
			return folderPath;
		}

		/// <summary>
		/// Formats a byte count as KB, MB or GB, rounding up at each step. 0 gives "0 KB" and 1 to
		/// 1023 bytes give "1 KB". For 1500 bytes, (1500+1023)/1024 = 2 gives "2 KB". For 2,000,000
		/// bytes, the first step gives 1954 KB, which is at least 1024, so (1954+1023)/1024 = 2
		/// gives "2 MB". DBNull gives an empty string.
		/// </summary>
		public static string SizeAsString( object dataSize )
		{
			if ( dataSize == DBNull.Value )
				return string.Empty;

			long size;
			// Accepts an int or a long boxed value, since the data length may come back as either
			// type.
			if ( dataSize.GetType() == typeof( int ) )
				size = (int)dataSize;
			else
				size = (long)dataSize;

			if ( size == 0 )
				return "0 KB";
			if ( size < 1024 )
				return "1 KB";

			size = ( size + 1023 ) / 1024;
			if ( size < 1024 )
				return String.Format( "{0} KB", size );

			size = ( size + 1023 ) / 1024;
			if ( size < 1024 )
				return String.Format( "{0} MB", size );

			size = ( size + 1023 ) / 1024;
			return String.Format( "{0} GB", size );
		}

		public void DeleteVersion( int versionId )
		{
			using ( IDbConnection connection = App.Session.CreateConnection() )
			{
				connection.Open();
				using ( AdfCommand command = App.DataManager.GetCommand( "pjm5DocumentVersionDelete" ) )
				{
					command.Connection = (AdfConnection)connection;
					command.Parameters[ "@VersionID" ].Value = versionId;

					command.ExecuteNonQuery();
				}
				connection.Close();
			}
		}

		/// <summary>
		/// Streams the Data column of one DocumentVersion row into a new file at path, in 64 KB
		/// chunks, with a progress dialog. It returns what SqlStream.Copy reports.
		/// </summary>
		private bool ReadDocumentVersion( int versionId, string path )
		{
			using ( new WaitCursor() )
			{
				using ( IDbConnection connection = App.Session.CreateConnection() )
				{
					connection.Open();
					SqlStreamSettings settings = new SqlStreamSettings( connection,
						"DocumentVersion", "Data", "ID", versionId );
					using ( Stream stream = SqlStream.OpenRead( settings ) )
					{
						// File.Create cannot overwrite a read-only file, and earlier downloads of
						// saved versions are left read-only, so the flag is cleared first.
						if ( File.Exists( path ) )
							File.SetAttributes( path, File.GetAttributes( path ) & ~FileAttributes.ReadOnly );
						using ( FileStream fileStream = File.Create( path ) )
						{
							return SqlStream.Copy( stream, fileStream, 64 * 1024, new CopyProgressDialog() );
						}
					}
				}
			}
		}

		public string OpenDocumentItem( IDataItem document, int version, string path )
		{
			return OpenDocumentItem( document, version, path, true );
		}

		/// <summary>
		/// Returns true when the two versions hold the same data. Both numbers are first normalised
		/// by CheckVersion, so an unsaved working version compares as LatestVersion. Equal numbers
		/// return true without a query; otherwise the database compare procedure decides, and a
		/// result of 1 means equal.
		/// </summary>
		public bool CompareDocumentItems( IDataItem document, int originVersion, int comparedVersion )
		{
			CheckVersion( document, ref originVersion );
			CheckVersion( document, ref comparedVersion );

			if ( originVersion == comparedVersion )
				return true;

			int result = (int)App.DataManager.ExecuteScalar( "pjm6DocumentVersionCompare",
						 new object[] { (int)document[ "ID" ], originVersion, comparedVersion } );
			if ( result != 1 )
				return false;
			else
				return true;
		}

		/// <summary>
		/// Selects the single DocumentVersion row of this item with the given version number.
		/// </summary>
		protected DataView GetDocumentView( IDataItem document, int version )
		{
			return new DataView( document.DataSet.Tables[ "DocumentVersion" ],
				String.Format( "[DocumentItemID]={0} AND [Version]={1}", document[ "ID" ], version ),
				String.Empty, DataViewRowState.CurrentRows );
		}

		/// <summary>
		/// Returns true when version is at most LatestVersion, meaning a saved version. For a
		/// higher version it returns false, and when that row has no data yet it also changes
		/// version to LatestVersion. Example: latest 4 and a request for 5 with DataLength null
		/// leaves version 4 and returns false.
		/// </summary>
		protected bool CheckVersion( IDataItem document, ref int version )
		{
			if ( version > (int)document[ "LatestVersion" ] )
			{
				DataView versionView = new DataView( document.DataSet.Tables[ "DocumentVersion" ],
					String.Format( "[Version]={0}", version ), String.Empty,
					DataViewRowState.CurrentRows );
				if ( versionView[ 0 ][ "DataLength" ] == DBNull.Value )
					version = (int)document[ "LatestVersion" ];
				return false;
			}
			return true;
		}

		/// <summary>
		/// Downloads one version into the working folder and optionally opens it in the shell. A
		/// saved version is written read-only and registered as a temporary file. A newer working
		/// version is added to OpenedDocuments so later edits can be found again. It returns the
		/// local path used.
		/// </summary>
		public string OpenDocumentItem( IDataItem document, int version, string path, bool execute )
		{
			if ( String.IsNullOrEmpty( path ) )
				throw new ArgumentNullException( "path" );

			int latestVersion = (int)document[ "LatestVersion" ];

			// Builds "<working folder>\<name> (<version>)<ext>" from the requested number, before
			// CheckVersion can change it; "Plan.docx" at version 2 becomes "Plan (2).docx".
			path = String.Format( "{0}{4}{1} ({2}){3}",
				GetFolderPath( document[ "FolderID" ] ),
				Path.GetFileNameWithoutExtension( path ),
				version,
				Path.GetExtension( path ), Path.DirectorySeparatorChar );

			bool isFinalVersion = CheckVersion( document, ref version );
			bool fileExists = false;

			CheckReadAccess( document[ "ID" ] );
			DataView documentView = GetDocumentView( document, version );
			if ( documentView.Count == 1 )
			{
				// For a working version, an existing local copy that is already tracked is opened
				// instead of being downloaded again, so unsaved edits are kept.
				if ( !isFinalVersion && OpenedDocuments.Contains( (int)document[ "ID" ] ) )
				{
					UpdatedDocument openedDocument = OpenedDocuments.GetByID( (int)document[ "ID" ] );
					if ( File.Exists( openedDocument.Path ) )
					{
						path = openedDocument.Path;
						fileExists = true;
					}
				}

				if ( !fileExists )
				{
					fileExists = ReadDocumentVersion( (int)documentView[ 0 ][ "ID" ], path );
					if ( fileExists )
					{
						File.SetAttributes( path, File.GetAttributes( path ) & ~FileAttributes.ReadOnly );

						try
						{
							// update file properties
							OleMSOfficeDocument officeDocument = new OleMSOfficeDocument( document, version );
							officeDocument.SetProperties( path );
						}
						catch ( Exception exc )
						{
							App.LogError( exc );
						}

						try
						{
							// lock file if needed
							if ( isFinalVersion )
								File.SetAttributes( path, File.GetAttributes( path ) | FileAttributes.ReadOnly );
						}
						catch ( Exception exc )
						{
							App.LogError( exc );
						}

						WriteProtocolLine( document[ "ID" ], version );
					}
				}

				if ( fileExists )
				{
					if ( execute )
					{
						try
						{
							Shell.Execute( path );
							if ( isFinalVersion )
							{
								Shell.AppendTemporaryFile( path );
							}
							else
							{
								OpenedDocuments.Add( document, path );
							}
						}
						catch
						{
							// A shortcut that cannot be started gets a specific message; any other
							// failure is passed to the caller.
							if ( Path.GetExtension( path ).ToLower() == ".lnk" )
							{
								App.ShowError( Properties.Resources.CannotOpenShortcut );
							}
							else
								throw;
						}
					}
				}
			}
			else
			{
				try
				{
					// No single matching version row was found, so any file left at the target
					// path is removed.
					File.Delete( path );
				}
				catch ( Exception exc )
				{
					App.LogError( exc );
				}
			}

			return path;
		}

		/// <summary>
		/// Opens the version the user should currently see. When the user has the item checked out,
		/// or it is New and the folder allows adding versions, the highest version row is opened
		/// under a name with its number. Otherwise the plain file name is used. A locked target
		/// file raises IOException before anything is written.
		/// </summary>
		public void OpenDocumentItemCurrentVersion( IDataItem document, string path )
		{
			if ( String.IsNullOrEmpty( path ) )
				throw new ArgumentNullException( "path" );

			OpenedDocuments.Check();

			int latestVersion = (int)document[ "LatestVersion" ];
			int openedVersion = latestVersion;
			int actualVersion = latestVersion;

			string folderPath = GetFolderPath( document[ "FolderID" ] );

			if ( document.State == DocumentState.LockedForEdit && document[ "CheckedOutBy" ].Equals( App.Session.User.ID ) )
			{
				DataView vDocVersion = new DataView( document.DataSet.Tables[ "DocumentVersion" ], String.Empty, "[Version] DESC", DataViewRowState.CurrentRows );
				openedVersion = (int)vDocVersion[ 0 ][ "Version" ];

				path = String.Format( "{0}{4}{1} ({2}){3}",
					folderPath,
					Path.GetFileNameWithoutExtension( path ),
					openedVersion,
					Path.GetExtension( path ), Path.DirectorySeparatorChar );

				// The file name uses the working version number, but the data comes from that row
				// only when it has content; otherwise it comes from LatestVersion.
				if ( vDocVersion[ 0 ][ "DataLength" ] != DBNull.Value )
					actualVersion = (int)vDocVersion[ 0 ][ "Version" ];
			}
			else if ( document.State == DocumentState.New )
			{
				Folder folder = Folder.GetFolder( (int)document[ "FolderID" ] );
				if ( folder.AccessCollection.HasFolderAccessRight( AccessRight.AddFolderVersion ) )
				{
					DataView vDocVersion = new DataView( document.DataSet.Tables[ "DocumentVersion" ],
				   String.Empty, "[Version] DESC", DataViewRowState.CurrentRows );
					openedVersion = (int)vDocVersion[ 0 ][ "Version" ];

					path = String.Format( "{0}{4}{1} ({2}){3}",
						folderPath,
						Path.GetFileNameWithoutExtension( path ),
						openedVersion,
						Path.GetExtension( path ), Path.DirectorySeparatorChar );

					if ( vDocVersion[ 0 ][ "DataLength" ] != DBNull.Value )
						actualVersion = (int)vDocVersion[ 0 ][ "Version" ];
				}
			}
			else
			{
				path = String.Format( "{0}{3}{1}{2}",
					folderPath,
					Path.GetFileNameWithoutExtension( path ),
					Path.GetExtension( path ), Path.DirectorySeparatorChar );
			}

			if ( IsFileLocked( path ) )
			{
				throw new IOException( string.Format( Properties.Resources.FileIsLocked, Path.GetFileName( path ) ) );
			}

			// True when no newer working version exists; for example, latest 4 with a working row
			// 5 gives false, so the file stays writable and is tracked.
			bool isFinalVersion = ( openedVersion <= latestVersion );
			bool fileExists = false;
			int documentID = (int)document[ "ID" ];
			if ( OpenedDocuments.Contains( documentID ) )
			{
				UpdatedDocument openedDocument = OpenedDocuments.GetByID( documentID );
				// A tracked copy is reused only when it has changed and still exists, so local
				// edits are not overwritten by a fresh download.
				if ( openedDocument.Changed && openedDocument.PathExists )
				{
					path = openedDocument.Path;
					fileExists = true;
				}
			}

			if ( !fileExists )
				fileExists = ReadDocumentItem( document, actualVersion, path, isFinalVersion );

			if ( fileExists )
			{
				try
				{
					Shell.Execute( path );
					if ( isFinalVersion )
					{
						Shell.AppendTemporaryFile( path );
					}
					else
					{
						OpenedDocuments.Add( document, path );
					}
				}
				catch
				{
					if ( Path.GetExtension( path ).ToLower() == ".lnk" )
					{
						App.ShowError( Properties.Resources.CannotOpenShortcut );
					}
					else
						throw;
				}
			}
		}

		/// <summary>
		/// Writes the current version to the given path without opening it, and returns whether a
		/// file was produced. For the user's own checkout, a changed tracked copy is copied to path
		/// instead of being downloaded. After a successful read the path is registered in
		/// OpenedDocuments.
		/// </summary>
		public bool ReadDocumentItemCurrentVersion( IDataItem document, string path )
		{
			OpenedDocuments.Check();

			int latestVersion = (int)document[ "LatestVersion" ];
			bool isEditing = document.State == DocumentState.LockedForEdit &&
				document[ "CheckedOutBy" ].Equals( App.Session.User.ID );
			bool exists = false;

			if ( isEditing )
			{
				DataView vDocVersion = new DataView( document.DataSet.Tables[ "DocumentVersion" ], String.Empty, "[Version] DESC", DataViewRowState.CurrentRows );
				if ( vDocVersion[ 0 ][ "DataLength" ] != DBNull.Value )
					latestVersion = (int)vDocVersion[ 0 ][ "Version" ];

				int documentID = (int)document[ "ID" ];
				if ( OpenedDocuments.Contains( documentID ) )
				{
					UpdatedDocument openedDocument = OpenedDocuments[ documentID ];
					if ( openedDocument.Changed && openedDocument.PathExists && openedDocument.Path != path )
					{
						// The Path check keeps File.Copy from copying the file onto itself.
						File.Copy( openedDocument.Path, path, true );
						exists = true;
					}
				}
			}

			if ( !exists )
			{
				if ( document.State == DocumentState.New )
				{
					Folder folder = Folder.GetFolder( (int)document[ "FolderID" ] );
					if ( folder.AccessCollection.HasFolderAccessRight( AccessRight.AddFolderVersion ) )
					{
						DataView vDocVersion = new DataView( document.DataSet.Tables[ "DocumentVersion" ], String.Empty, "[Version] DESC", DataViewRowState.CurrentRows );
						if ( vDocVersion[ 0 ][ "DataLength" ] != DBNull.Value )
							latestVersion = (int)vDocVersion[ 0 ][ "Version" ];
					}
				}

				// Always written writable (readOnly false), because the caller may edit or upload
				// it.
				exists = ReadDocumentItem( document, latestVersion, path, false );
			}

			if ( exists )
			{
				if ( isEditing )
				{
					OpenedDocuments.Add( document, path );
				}
			}

			return exists;
		}

		/// <summary>
		/// Reads a specific version to path. When the user's checkout asks for a version newer than
		/// LatestVersion whose row has no data, LatestVersion is read instead. Only that case
		/// registers the file as an edited copy.
		/// </summary>
		public bool ReadDocumentItemVersion( IDataItem document, int version, string path )
		{
			int latestVersion = (int)document[ "LatestVersion" ];
			int actualVersion = version;

			bool isEditing = document.State == DocumentState.LockedForEdit &&
				document[ "CheckedOutBy" ].Equals( App.Session.User.ID );

			if ( isEditing && version > latestVersion )
			{
				// this version has not been saved yet
				// so retrieve the last saved version
				DataView versionView = new DataView( document.DataSet.Tables[ "DocumentVersion" ],
					string.Empty, "[Version] DESC", DataViewRowState.CurrentRows );
				if ( versionView[ 0 ][ "DataLength" ] == DBNull.Value )
					actualVersion = (int)document[ "LatestVersion" ];
			}

			bool exists = ReadDocumentItem( document, actualVersion, path, false );

			if ( exists )
			{
				if ( isEditing && version > latestVersion )
				{
					OpenedDocuments.Add( document, path );
				}
			}

			return exists;
		}

		/// <summary>
		/// Shared download step: checks read access, finds the single row of this version, writes
		/// it to path, writes Office properties, optionally sets read-only and logs the read. A
		/// failed copy deletes the partial file. When no single row matches, it returns false and
		/// writes nothing.
		/// </summary>
		private bool ReadDocumentItem( IDataItem document, int version, string path, bool readOnly )
		{
			bool exists = false;
			if ( String.IsNullOrEmpty( path ) )
				throw new ArgumentNullException( "path" );

			CheckReadAccess( document[ "ID" ] );
			DataView documentView = new DataView( document.DataSet.Tables[ "DocumentVersion" ],
				String.Format( "[DocumentItemID]={0} AND [Version]={1}", document[ "ID" ], version ), String.Empty,
				DataViewRowState.CurrentRows );
			if ( documentView.Count == 1 )
			{
				exists = ReadDocumentVersion( (int)documentView[ 0 ][ "ID" ], path );
				if ( exists )
				{
					File.SetAttributes( path, File.GetAttributes( path ) & ~FileAttributes.ReadOnly );
					try
					{
						// update file properties
						OleMSOfficeDocument officeDocument = new OleMSOfficeDocument( document, version );
						officeDocument.SetProperties( path );
					}
					catch ( Exception exc )
					{
						App.LogError( exc );
					}

					try
					{
						// lock file if needed
						if ( readOnly )
							File.SetAttributes( path, File.GetAttributes( path ) | FileAttributes.ReadOnly );
					}
					catch ( Exception exc )
					{
						App.LogError( exc );
					}
					WriteProtocolLine( document[ "ID" ], version );
				}
				else
				{
					try
					{
						File.Delete( path );
					}
					catch ( Exception exc )
					{
						App.LogError( exc );
					}
				}
			}
			return exists;
		}

		/// <summary>
		/// Records in the database that this version of the item was read.
		/// </summary>
		private void WriteProtocolLine( object documentID, object version )
		{
			using ( IDbConnection connection = App.Session.CreateConnection() )
			{
				connection.Open();
				using ( AdfCommand command = App.DataManager.GetCommand( "pjm5DocumentItemReadProtocol" ) )
				{
					command.Connection = (AdfConnection)connection;
					command.Parameters[ "@ID" ].Value = documentID;
					command.Parameters[ "@Version" ].Value = version;

					command.ExecuteNonQuery();
				}
				connection.Close();
			}
		}

		private bool GetDocumentDataPointer( AdfConnection connection, int versionId )
		{
			using ( AdfCommand command = App.DataManager.GetCommand( "pjm5DocumentVersionGetPointer" ) )
			{
				command.Connection = connection;
				command.Parameters[ "@VersionID" ].Value = versionId;
				command.Parameters[ "@Created" ].Value = false;
				command.ExecuteNonQuery();
				return (bool)command.Parameters[ "@Created" ].Value;
			}
		}

		private void ClearDocumentDataPointer( AdfConnection connection, int versionId )
		{
			using ( AdfCommand command = App.DataManager.GetCommand( "pjm5DocumentVersionClearPointer" ) )
			{
				command.Connection = connection;
				command.Parameters[ "@VersionID" ].Value = versionId;
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Stores the byte count of the uploaded data; SizeAsString and the DataLength checks above
		/// read this value.
		/// </summary>
		private void WriteDocumentDataLength( AdfConnection connection, long length, int versionId )
		{
			using ( AdfCommand command = App.DataManager.GetCommand( "pjm6DocumentVersionSetDataLength" ) )
			{
				command.Connection = connection;
				command.Parameters[ "@VersionID" ].Value = versionId;
				command.Parameters[ "@Length" ].Value = length;
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Uploads a stream into a version row's Data column. When the copy reports false, the data
		/// pointer is cleared; on success the length is written. When an exception occurs, the
		/// pointer is cleared only if this call created it, and the exception is rethrown.
		/// </summary>
		private void SaveDocumentVersion( int versionId, Stream stream )
		{
			using ( new WaitCursor() )
			{
				using ( AdfConnection connection = App.Session.CreateConnection() )
				{
					connection.Open();
					bool hasDataPointer = false;
					try
					{
						hasDataPointer = GetDocumentDataPointer( connection, versionId );
						SqlStreamSettings settings = new SqlStreamSettings( connection,
							"DocumentVersion", "Data", "ID", versionId );

						using ( Stream outStream = SqlStream.OpenWrite( settings ) )
						{
							if ( !SqlStream.Copy( stream, outStream, 64 * 1024, new CopyProgressDialog( false ) ) )
								ClearDocumentDataPointer( connection, versionId );
							else
							{
								// Uses the source stream's Length, so the stream must support
								// Length, as file streams and the Outlook content streams used
								// here do.
								WriteDocumentDataLength( connection, stream.Length, versionId );
							}
						}
					}
					catch
					{
						if ( hasDataPointer )
							ClearDocumentDataPointer( connection, versionId );
						throw;
					}
				}
			}
		}

		private void SaveDocumentVersion( int versionId, string path )
		{
			// FileShare.ReadWrite lets the file be read while another program still has it open
			// for writing.
			using ( FileStream stream = File.Open( path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite ) )
			{
				SaveDocumentVersion( versionId, stream );
			}
		}

		/// <summary>
		/// Throws when the folder limits size and size exceeds SizeLimit megabytes; for example,
		/// SizeLimit 10 allows up to 10 × 1024 × 1024 = 10,485,760 bytes. Empty parameters, a
		/// missing or false SizeIsLimited node, a missing SizeLimit or a limit of 0 or less mean no
		/// limit.
		/// </summary>
		private void CheckSize( int folderID, long size )
		{
			Folder folder = Folder.GetFolder( folderID );
			string parameters = folder.Parameters;
			if ( String.IsNullOrEmpty( parameters ) )
				return;

			System.Xml.XmlDocument document = new System.Xml.XmlDocument();
			// With no resolver, external entities or DTDs in the parameters XML are not fetched.
			document.XmlResolver = null;
			document.LoadXml( parameters );
			System.Xml.XmlNode root = document.DocumentElement;
			System.Xml.XmlNode node = root.SelectSingleNode( "SizeIsLimited" );
			if ( node != null && Boolean.Parse( node.InnerText ) )
			{
				node = root.SelectSingleNode( "SizeLimit" );
				if ( node != null )
				{
					int sizeLimit = Int32.Parse( node.InnerText );
					// The 1024L literals make the product a long, so large limits do not overflow
					// int.
					if ( sizeLimit > 0 && size > sizeLimit * 1024L * 1024L )
						throw new Exception( Properties.Resources.FileSizeIsWrong );
				}
			}
		}

		private void CheckSize( int folderID, string path )
		{
			FileInfo info = new FileInfo( path );
			CheckSize( folderID, info.Length );
		}

		private object GetFileID( int folderID, string path )
		{
			object fileID = DBNull.Value;

			using ( IDbConnection connection = App.Session.CreateConnection() )
			{
				connection.Open();
				using ( AdfCommand command = App.DataManager.GetCommand( "pjm5DocumentItemCheckExisting" ) )
				{
					command.Connection = (AdfConnection)connection;
					command.Parameters[ "@FolderID" ].Value = folderID;
					command.Parameters[ "@FileName" ].Value = Path.GetFileName( path );
					command.Parameters[ "@ID" ].Value = DBNull.Value;
					command.ExecuteNonQuery();

					fileID = command.Parameters[ "@ID" ].Value;
				}
				connection.Close();
			}

			return fileID;
		}

		private void CopyFileProgressDialog_Cancel( object sender, EventArgs e )
		{
			_stop = true;
		}

		/// <summary>
		/// Loads the item by ID and uploads path as its newest version.
		/// </summary>
		public IDataItem UpdateDocumentItemVersion( int id, string path )
		{
			IDataItem document = App.DocumentManager.Documents[ "Pjm5.DocumentItem" ].GetByID( id );
			return UpdateDocumentItemVersion( document, path );
		}

		/// <summary>
		/// Checks the folder size limit, then writes the file into the highest version row, that
		/// is, the working version of a checked-out item.
		/// </summary>
		public IDataItem UpdateDocumentItemVersion( IDataItem document, string path )
		{
			CheckSize( (int)document[ "FolderID" ], path );
			DataView vVersion = new DataView( document.DataSet.Tables[ "DocumentVersion" ],
				String.Empty, "[Version] DESC", DataViewRowState.CurrentRows );
			SaveDocumentVersion( (int)vVersion[ 0 ][ "ID" ], path );

			return document;
		}

		/// <summary>
		/// Lets the user pick a replacement file; when the dialog is cancelled, the document is
		/// returned unchanged.
		/// </summary>
		public IDataItem UpdateDocumentItem( IDataItem document )
		{
			using ( OpenFileDialog dialog = new OpenFileDialog() )
			{
				dialog.Filter = Properties.Resources.DialogAllFileFilter;
				dialog.FileName = document[ "FileName" ].ToString();
				if ( dialog.ShowDialog() == DialogResult.OK )
					return UpdateDocumentItemVersion( document, dialog.FileName );
			}
			return document;
		}

		/// <summary>
		/// Checks the target folder's size limit for the given size before the move procedure runs,
		/// so an oversized item fails before any database change.
		/// </summary>
		public void MoveTo( int id, int size, int folderID )
		{
			CheckSize( folderID, size );

			using ( IDbConnection connection = App.Session.CreateConnection() )
			{
				connection.Open();

				using ( AdfCommand cmd = App.DataManager.GetCommand( "pjm5DocumentCardMoveTo" ) )
				{
					cmd.Connection = (AdfConnection)connection;

					cmd.Parameters[ "@ID" ].Value = id;
					cmd.Parameters[ "@FolderID" ].Value = folderID;

					cmd.ExecuteNonQuery();
				}

				connection.Close();
			}
		}

		/// <summary>
		/// The size check runs only for a boxed int; other values, such as DBNull, skip it.
		/// </summary>
		public void Copy( int id, object size, int folderID )
		{
			if ( size is Int32 )
				CheckSize( folderID, (int)size );

			using ( IDbConnection connection = App.Session.CreateConnection() )
			{
				connection.Open();

				using ( AdfCommand cmd = App.DataManager.GetCommand( "pjm5DocumentCardCopy" ) )
				{
					cmd.Connection = (AdfConnection)connection;

					cmd.Parameters[ "@ID" ].Value = id;
					cmd.Parameters[ "@FolderID" ].Value = folderID;

					cmd.ExecuteNonQuery();
				}

				connection.Close();
			}
		}

		/// <summary>
		/// Imports every file of an Outlook drag-and-drop descriptor as a new item. The dialog's
		/// Cancel event sets _stop, which is checked before each file. The finally block unhooks
		/// the event and resets the shared state, so a later single import starts clean.
		/// </summary>
		public void CreateOutlookItems( int folderID, FileGroupDescriptorHelper fgdh, ICopyProgress dialog )
		{
			if ( fgdh.GetFileCount() == 0 )
				return;

			_showExistingMessage = true;
			try
			{
				dialog.Cancel += CopyFileProgressDialog_Cancel;
				_copyDialog = dialog;
				_stop = false;

				for ( int i = 0; i < fgdh.GetFileCount(); i++ )
				{
					if ( _stop )
						return;

					FileGroupDescriptorHelper.FileContent content = fgdh.ReadFileContent( i );
					CreateOutlookItemInternal( folderID, DBNull.Value, content );
				}
			}
			finally
			{
				dialog.Cancel -= CopyFileProgressDialog_Cancel;
				_copyDialog = null;
				_stop = false;
			}
		}

		/// <summary>
		/// Single Outlook import: resets the shared batch state so nothing left from an earlier
		/// batch stops it.
		/// </summary>
		public void CreateOutlookItem( int folderID, object cardID, FileGroupDescriptorHelper.FileContent content )
		{
			_showExistingMessage = true;
			_copyDialog = null;
			_stop = false;

			CreateOutlookItemInternal( folderID, cardID, content );
		}

		public void CreateOutlookItemInternal( int folderID, object cardID, FileGroupDescriptorHelper.FileContent content )
		{
			if ( _copyDialog != null )
				_copyDialog.Progress( 0 );

			// Pumps the message loop so a Cancel click on the progress dialog can set _stop before
			// this item is processed.
			Application.DoEvents();

			if ( _stop )
				return;

			CheckSize( folderID, content.Stream.Length );
			CreateOrUpdateFile( folderID, cardID, content );
		}
        
		/// <summary>
		/// Imports files or directories from disk. With shortcut true, each source is replaced by a
		/// temporary .lnk that is uploaded and then deleted. Cancellation and shared state work as
		/// in CreateOutlookItems.
		/// </summary>
		public void CreateDocumentItems( int folderID, string[] files, ICopyProgress dialog, bool shortcut )
		{
			if ( files == null )
				return;

			_showExistingMessage = true;
			try
			{
                dialog.Cancel += CopyFileProgressDialog_Cancel;
                _copyDialog = dialog;
                _stop = false;

                foreach ( string file in files )
                {
                    if ( _stop )
                        return;

                    string path = shortcut ? Shell.CreateTempShortcut( file ) : file;
                    CreateDocumentItemInternal( folderID, DBNull.Value, path );
                    if ( shortcut )
                        Shell.DeleteTempShortcut( path );
                }
            }
			catch ( Exception exc )
			{
				throw exc;
			}
			finally
			{
				dialog.Cancel -= CopyFileProgressDialog_Cancel;
				_copyDialog = null;
				_stop = false;
			}
		}

		/// <summary>
		/// Imports one path and returns the item ID, or DBNull for a directory, a missing path or a
		/// skipped item.
		/// </summary>
		public object CreateDocumentItem( int folderID, object cardID, string path, bool shortcut )
		{
			_showExistingMessage = true;
			_copyDialog = null;
			_stop = false;

			string tempPath = shortcut ? Shell.CreateTempShortcut( path ) : path;
			object result = CreateDocumentItemInternal( folderID, cardID, tempPath );
			if ( shortcut )
				Shell.DeleteTempShortcut( tempPath );

			return result;
		}

		/// <summary>
		/// A file is size-checked and created or updated. A directory becomes a new subfolder, then
		/// its files and its subdirectories are imported into it recursively, with _stop checked
		/// before each entry. A path that is neither returns DBNull.
		/// </summary>
		public object CreateDocumentItemInternal( int folderID, object cardID, string path )
		{
			if ( _copyDialog != null )
				_copyDialog.Progress( 0 );

			Application.DoEvents();

			if ( _stop )
				return DBNull.Value;

			if ( File.Exists( path ) )
			{
				CheckSize( folderID, path );
				return CreateOrUpdateFile( folderID, cardID, path );
			}
			else if ( Directory.Exists( path ) )
			{
				Folder folder = Folder.GetFolder( folderID ).Folders.Add( Path.GetFileName( path ) );
				string[] files = Directory.GetFiles( path );
				foreach ( string file in files )
				{
					if ( _stop )
						return DBNull.Value;
					CreateDocumentItemInternal( folder.ID, DBNull.Value, file );
				}
				string[] subdirs = Directory.GetDirectories( path );
				foreach ( string subdir in subdirs )
				{
					if ( _stop )
						return DBNull.Value;
					CreateDocumentItemInternal( folder.ID, DBNull.Value, subdir );
				}
			}
			return DBNull.Value;
		}

		/// <summary>
		/// Always stores Outlook content as a new item under a unique name. When the upload fails,
		/// the new record is deleted so no empty item is left.
		/// </summary>
		private void CreateOrUpdateFile( int folderID,
			object cardID, FileGroupDescriptorHelper.FileContent content )
		{

			string fileName = content.FileName;
			IDataItem document = GetOutlookDocumentForUpdate( folderID, cardID, fileName );
			if ( document == null )
				return;

			DataView vVersion = new DataView( document.DataSet.Tables[ "DocumentVersion" ],
				String.Empty, "[Version] DESC", DataViewRowState.CurrentRows );
			// A new item has a single version row, and row 0 of the descending view is that row.
			int versionID = (int)vVersion[ 0 ][ "ID" ];

			try
			{
				SaveDocumentVersion( versionID, content.Stream );
			}
			catch
			{
				// delete created document
				App.DocumentManager.Delete( document, false );
				throw;
			}
		}

		/// <summary>
		/// When an item with this file name already exists in the folder, uploads path as its new
		/// version. It then returns the card if the card has a CaseID, otherwise the item reloaded
		/// through its own document type. It returns null when no such item exists or the user
		/// declines; id receives the found ID or DBNull.
		/// </summary>
		public IDataItem TryToGetExistingCard( int folderID, string path, out object id )
		{
			id = GetFileID( folderID, path );
			if ( id == DBNull.Value )
				return null;

			IDataItem document = GetExistingDocument( id, folderID, path );
			if ( document == null )
				return null;

			DataView version = new DataView( document.DataSet.Tables[ "DocumentVersion" ],
				String.Empty, "[Version] DESC", DataViewRowState.CurrentRows );
			int versionID = (int)version[ 0 ][ "ID" ];

			SaveDocumentVersion( versionID, path );

			IDataItem card = App.DocumentManager.Documents[ "Pjm5.DocumentCard" ].GetByID( document[ "DocumentCardID" ] );
			if ( card[ "CaseID" ] != DBNull.Value )
				return card;
			else
				return App.DocumentManager.Documents[ document.Guid ].GetByID( document[ "ID" ] );
		}

		/// <summary>
		/// Updates the item with the same name in the folder, or creates one. It returns the item
		/// ID, or DBNull when the user declined.
		/// </summary>
		private object CreateOrUpdateFile( int folderID, object cardID, string path )
		{
			object fileID = GetFileID( folderID, path );

			IDataItem document = GetDocumentForUpdate( fileID, folderID, cardID, path );
			if ( document == null )
				return DBNull.Value;

			DataView vVersion = new DataView( document.DataSet.Tables[ "DocumentVersion" ],
				String.Empty, "[Version] DESC", DataViewRowState.CurrentRows );
			int versionID = (int)vVersion[ 0 ][ "ID" ];

			try
			{
				SaveDocumentVersion( versionID, path );
				return document[ "ID" ];
			}
			catch
			{
				// Only a record created by this call is deleted on failure; an existing item is
				// kept.
				if ( fileID == DBNull.Value )
				{
					// delete created document
					App.DocumentManager.Delete( document, false );
				}
				throw;
			}
		}

		/// <summary>
		/// Finds a free name by appending a counter: when "Mail.msg" exists it tries "Mail(1).msg",
		/// then "Mail(2).msg", and so on. It then creates and saves a new item record under that
		/// name.
		/// </summary>
		private IDataItem GetOutlookDocumentForUpdate( int folderID, object cardID, string path )
		{
			IDataItem document = null;

			// The mask is built from the original name, so the counter replaces the previous
			// suffix instead of adding to it.
			string mask = Path.GetFileNameWithoutExtension( path ) + "({0})" + Path.GetExtension( path );
			int i = 1;
			while ( GetFileID( folderID, path ) != DBNull.Value )
				path = String.Format( mask, i++ );

			document = App.DocumentManager.Documents[ "Pjm5.DocumentItem" ].CreateDataItem( null );
			document[ "FolderID" ] = folderID;
			document[ "FileAs" ] = Path.GetFileNameWithoutExtension( path );
			document[ "FileName" ] = Path.GetFileName( path );
			document[ "Extension" ] = Path.GetExtension( path );
			document[ "DocumentCardID" ] = cardID;
			document.Save( false );

			return document;
		}

		/// <summary>
		/// Prepares an existing item for a new upload. It throws when someone else has it checked
		/// out or the user lacks edit rights; EditOwn is enough only for items the user created.
		/// Unless an earlier answer applied to all files, it asks for confirmation. An InEditing
		/// item is moved to LockedForEdit and reloaded. A folderID of 0 skips both the rights check
		/// and the prompt.
		/// </summary>
		private IDataItem GetExistingDocument( object id, int folderID, string path )
		{
			IDataItem document = App.DocumentManager.Documents[ "Pjm5.DocumentItem" ].GetByID( id );
			if ( document.State == DocumentState.LockedForEdit && !document[ "CheckedOutBy" ].Equals( App.Session.User.ID ) )
				throw new Exception( string.Format( Properties.Resources.FileIsCheckedOut, Path.GetFileName( path ) ) );

			if ( folderID != 0 )
			{
				Folder folder = Folder.GetFolder( folderID );
				if (!folder.AccessCollection.HasFolderAccessRight(AccessRight.EditAll))
				{
					if (!folder.AccessCollection.HasFolderAccessRight(AccessRight.EditOwn))
						throw new Exception( Properties.Resources.AccessDenied );

					if ( !document[ "CreatedBy" ].Equals( App.Session.User.ID ) )
						throw new Exception( Properties.Resources.AccessDenied );
				}

				if ( _showExistingMessage )
				{
					string message = String.Empty;
					// The wording depends on whether the folder keeps versions (a new version) or
					// not (overwrite), and on whether the item is checked out.
					if ( folder.VersionControl )
					{
						message = document.State == DocumentState.LockedForEdit ?
							Properties.Resources.ConfirmCreateNewVersionCheckedOut :
							Properties.Resources.ConfirmCreateNewVersion;
					}
					else
					{
						message = document.State == DocumentState.LockedForEdit ?
							Properties.Resources.ConfirmRewriteVersionCheckedOut :
							Properties.Resources.ConfirmRewriteVersion;
					}

					MessageBoxParameters param = new MessageBoxParameters(
						String.Format( message, Path.GetFileName( path ) ),
						App.ProductName,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Asterisk );
					param.OptionText = Properties.Resources.ApplyForAllFiles;
					param.Checked = false;
					DialogResult result = App.ShowMessage( param );
					if ( result == DialogResult.No )
					{
						// Declining also stops the rest of the current batch, through the shared
						// _stop flag.
						_stop = true;
						return null;
					}
					else
						_showExistingMessage = !param.Checked;
				}
			}

			if ( document.State == DocumentState.InEditing )
			{
				DocumentManager.ChangeDocumentState( document, DocumentState.LockedForEdit );
				// Reloaded after the state change, so the caller sees the current record and its
				// version rows.
				document = App.DocumentManager.Documents[ "Pjm5.DocumentItem" ].GetByID( id );
			}

			return document;
		}

		/// <summary>
		/// Returns the existing item for a known ID, or creates and saves a new record for the file
		/// name, attached to cardID.
		/// </summary>
		private IDataItem GetDocumentForUpdate( object id, int folderID, object cardID, string path )
		{
			if ( id != DBNull.Value )
			{
				return GetExistingDocument( id, folderID, path );
			}
			else
			{
				IDataItem document = App.DocumentManager.Documents[ "Pjm5.DocumentItem" ].CreateDataItem( null );

				document[ "FolderID" ] = folderID;
				document[ "FileAs" ] = Path.GetFileNameWithoutExtension( path );
				document[ "FileName" ] = Path.GetFileName( path );
				document[ "Extension" ] = Path.GetExtension( path );
				document[ "DocumentCardID" ] = cardID;
				document.Save( false );
				return document;
			}
		}

		/// <summary>
		/// Returns true when the file cannot be opened with exclusive access, for example because
		/// another program holds it open. FileMode.OpenOrCreate creates a missing file, so a
		/// missing path is reported as not locked.
		/// </summary>
		private bool IsFileLocked( string filePath )
		{
			bool result = false;
			FileStream stream = null;

			try
			{
				stream = File.Open( filePath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.None );
			}
			catch ( IOException )
			{
				result = true;
			}
			finally
			{
				if ( stream != null )
					stream.Close();
			}
			return result;
		}
	}
}
