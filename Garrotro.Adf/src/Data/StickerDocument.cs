/*
 * Represents one sticker note and moves it between memory and the database through stored
 * procedures. A new instance has a temporary negative id. Save inserts or updates it, and both
 * paths end in Refresh, which copies the returned row back into the fields. Load, Browse and
 * GetUnread build instances from rows through the private constructor, which takes color and
 * bounds from the row's settings XML via ParseSettings. UpdateSettings writes that same XML from
 * the current color and bounds, so the two methods must stay in step on element names and value
 * formats.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using Garrotro.Adf.UI;
using System.Data;

namespace Garrotro.Adf.Data {

    public class StickerDocument {
        private short _class;
        private int _id;
        private int _state;
        private DocumentFlag _flag;
        private string _settings;
        private NoteColor _color;
        private Rectangle _bounds;
        private int _recipientUserId;
        private string _comments;
        private DateTime _created;
        private int _createdBy;
        private DateTime _modified;
        private int _modifiedBy;
        /// <summary>
        /// Shared by every instance in the process and only ever decremented, so it holds the most
        /// recent temporary id handed out.
        /// </summary>
        private static int StickerCount;

        static StickerDocument() {
            StickerCount = 0;
        }

        public StickerDocument() {
            _class = App.DocumentManager.Documents["Adf.Sticker"].Class;
            // New unsaved stickers get decreasing negative IDs (-1, -2, ...) so they stay distinct
            // before the database assigns a real one.
            _id = StickerDocument.StickerCount = StickerDocument.StickerCount - 1;
            _state = 0;
            _flag = DocumentFlag.None;
            // A new sticker is addressed to the current session user until Recipient is set.
            _recipientUserId = App.Session.User.ID;
            _comments = String.Empty;
            _created = _modified = DateTime.Now;
            _createdBy = _modifiedBy = App.Session.User.ID;
            // _bounds is left as Rectangle.Empty here, so the Bounds getter returns the user's
            // default bounds until a position is assigned.
            _color = App.Settings.StickerColor;
        }

        /// <summary>
        /// Used by Load and Browse. The recipient is set to the current session user, not read from
        /// the row. If the settings XML has no Color element, _color keeps the enum's default
        /// value.
        /// </summary>
        private StickerDocument(int id, int state, DocumentFlag flag, string comments, string settings, DateTime created, int createdBy, DateTime modified, int modifiedBy) {
            _class = App.DocumentManager.Documents["Adf.Sticker"].Class;
            _id = id;
            _state = state;
            _flag = flag;
            _recipientUserId = App.Session.User.ID;
            _comments = comments;
            _created = created;
            _createdBy = createdBy;
            _modified = modified;
            _modifiedBy = modifiedBy;
            ParseSettings(settings);
        }

        /// <summary>
        /// Only Color and Bounds elements are read; others are ignored. An unknown color name makes
        /// Enum.Parse throw, and an empty element makes FirstChild null.
        /// </summary>
        private void ParseSettings(string text) {
            XmlDocument dom = new XmlDocument();
            dom.LoadXml(text);
            XmlNode settings = dom.DocumentElement;
            foreach (XmlNode node in settings.ChildNodes) {
                if (node.NodeType == XmlNodeType.Element) {
                    if (node.LocalName == "Color") {
                        // Enum.Parse is case-sensitive here, which matches the names that
                        // _color.ToString() writes in UpdateSettings.
                        this._color = (NoteColor)System.Enum.Parse(typeof(NoteColor), node.FirstChild.Value);
                    }
                    else if (node.LocalName == "Bounds") {
                        RectangleConverter converter = new RectangleConverter();
                        // The invariant-culture conversion mirrors ConvertToInvariantString in
                        // UpdateSettings, so a stored rectangle reads back the same whatever the
                        // machine's culture.
                        this._bounds = (Rectangle)converter.ConvertFromInvariantString(node.FirstChild.Value);
                    }
                }
            }
        }

        public int Id {
            get {
                return _id;
            }
        }

        public int State {
            get {
                return _state;
            }
        }

        public DocumentFlag Flag {
            get {
                return _flag;
            }
        }

        public Rectangle Bounds {
            get {
                try {
                    // An empty rectangle means no stored position, so the user's default bounds
                    // are returned instead.
                    if (this._bounds == Rectangle.Empty) {
                        return App.Settings.StickerBounds;
                    } else {
                        return _bounds;
                    }
                }
                catch {
                    // If reading the default from App.Settings throws, the raw field is returned,
                    // which may be an empty rectangle.
                    return _bounds;
                }
            }
            set {
                // Only the field changes; nothing is written to the database until Save, when
                // Settings is rebuilt.
                if (_bounds != value) {
                    _bounds = value;
                }
            }
        }

        public NoteColor Color {
            get {
                return _color;
            }
            set {
                if (_color != value) {
                    _color = value;
                }
            }
        }

        private void UpdateSettings() {
            RectangleConverter converter = new RectangleConverter();
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xs = new XmlWriterSettings();
            xs.Encoding = Encoding.UTF8;
            xs.Indent = false;
            // The writer goes to a StringBuilder without indentation, so the settings come out as
            // a single line of XML.
            using (XmlWriter writer = XmlWriter.Create(sb, xs)) {
                writer.WriteStartElement("Settings");
                writer.WriteElementString("Color", _color.ToString());
                // Empty bounds are left out, which on reload leaves _bounds empty and brings back
                // the default from the Bounds getter.
                if (_bounds != Rectangle.Empty) {
                    writer.WriteElementString("Bounds", converter.ConvertToInvariantString(_bounds));
                }
                writer.WriteEndElement();
            }
            // The builder is read only after the using block has disposed the writer, which
            // flushes the closing Settings element into it.
            _settings = sb.ToString();
        }

        /// <summary>
        /// The XML is rebuilt from the current color and bounds on every read.
        /// </summary>
        public string Settings {
            get {
                UpdateSettings();
                return _settings;
            }
        }

        public string FileAs {
            get {
                string result = Garrotro.Adf.Common.GetFirstLine(Comments).Trim();
                // FileAs is the first trimmed line of the comments, cut to at most 256 characters.
                return result.Length <= 256 ? result : result.Substring(0, 256);
            }
        }

        public string Comments {
            get {
                // A null value set through the setter reads back as an empty string, so FileAs and
                // the save parameters never receive null from here.
                return _comments == null ? String.Empty : _comments;
            }
            set {
                _comments = value;
            }
        }

        public UserDocument Recipient {
            get {
                // The user is looked up again on every read from the stored id.
                return UserDocument.FromId(_recipientUserId);
            }
            set {
                // Only a user's id is stored, so the recipient cannot be cleared once set.
                if (value == null) throw new ArgumentNullException("value");
                _recipientUserId = value.Id;
            }
        }

        public DateTime Created {
            get {
                return _created;
            }
        }

        public UserDocument CreatedBy {
            get {
                return UserDocument.FromId(_createdBy);
            }
        }

        public DateTime Modified {
            get {
                return _modified;
            }
        }

        public UserDocument ModifiedBy {
            get {
                return UserDocument.FromId(_modifiedBy);
            }
        }

        public void Save() {
            // State 0 marks a sticker that has not been saved yet; saving inserts it, otherwise it
            // is updated.
            if (State == 0) {
                CreateSticker();
            } else {
                UpdateSticker();
            }
        }

        private void CreateSticker() {
            using (AdfConnection adfCon = App.Session.CreateConnection()) {
                adfCon.Open();
                // The command comes from DataManager by procedure name with its parameters already
                // defined, and it needs the connection assigned before it runs.
                using (AdfCommand adfCom = App.DataManager.GetCommand("adfStickerCreate")) {
                    adfCom.Connection = adfCon;
                    adfCom.Parameters["@FileAs"].Value = FileAs;
                    adfCom.Parameters["@RecipientUserID"].Value = Recipient.Id;
                    adfCom.Parameters["@Comments"].Value = Comments;
                    // Reading Settings rebuilds the XML at this point, so the current color and
                    // bounds are what get saved.
                    adfCom.Parameters["@Settings"].Value = Settings;
                    using (AdfDataReader reader = adfCom.ExecuteReader()) {
                        // The procedure must return the saved row; Refresh then takes state and
                        // audit fields from the database.
                        if (!reader.Read()) throw new InvalidOperationException("save failed");
                        // Refresh replaces the temporary negative id with the database ID and
                        // takes the State from the row, so a later Save runs the update path.
                        Refresh(reader);
                    }
                }
            }
        }

        private void UpdateSticker() {
            using (AdfConnection adfCon = App.Session.CreateConnection()) {
                adfCon.Open();
                using (AdfCommand adfCom = App.DataManager.GetCommand("adfStickerUpdate")) {
                    adfCom.Connection = adfCon;
                    // The row is matched by Id, which after CreateSticker holds the database ID.
                    adfCom.Parameters["@ID"].Value = this.Id;
                    adfCom.Parameters["@FileAs"].Value = FileAs;
                    adfCom.Parameters["@RecipientUserID"].Value = Recipient.Id;
                    adfCom.Parameters["@Comments"].Value = Comments;
                    adfCom.Parameters["@Settings"].Value = Settings;
                    using (AdfDataReader reader = adfCom.ExecuteReader()) {
                        if (!reader.Read()) throw new InvalidOperationException("save failed");
                        Refresh(reader);
                    }
                }
            }
        }

        public static void Delete(int id) {
        }

        public void Delete() {
            // An unsaved sticker has no row to delete, but Deleted is still raised so listeners
            // can drop it.
            if (State != 0) {
                using (AdfConnection adfCon = App.Session.CreateConnection()) {
                    adfCon.Open();
                    using (AdfCommand adfCom = App.DataManager.GetCommand("adfStickerDelete")) {
                        adfCom.Connection = adfCon;
                        adfCom.Parameters["@ID"].Value = this.Id;
                        adfCom.ExecuteNonQuery();
                    }
                }
            }
            OnDeleted(EventArgs.Empty);
        }

        /// <summary>
        /// Backing field for the Deleted event, which uses explicit add and remove accessors.
        /// </summary>
        private EventHandler deletedEvent;
        protected virtual void OnDeleted(EventArgs e) {
            // Handlers run synchronously on the thread that called Delete.
            if (deletedEvent != null) deletedEvent(this, e);
        }
        public event EventHandler Deleted {
            add { deletedEvent += value; }
            remove { deletedEvent -= value; }
        }

        public static StickerDocument Load(int id) {
            using (IDataReader reader = LoadPrivate(id)) {
                // The id comes from the argument, not the row. The Flag column is unboxed as a
                // byte first, so a column of any other type makes the cast throw. ToString turns a
                // DBNull comment or settings value into an empty string.
                StickerDocument sd = new StickerDocument(id, (int)reader["State"], (DocumentFlag)(byte)reader["Flag"], reader["Comments"].ToString(), reader["Settings"].ToString(), (DateTime)reader["Created"], (int)reader["CreatedBy"], (DateTime)reader["Modified"], (int)reader["ModifiedBy"]);
                // Loading a single sticker marks it read.
                App.DocumentManager.Documents["Adf.Sticker"].SetRead(id, true);
                return sd;
            }
        }
        /// <summary>
        /// The reader is returned open and owns the connection through CloseConnection; callers
        /// must dispose it to release the connection.
        /// </summary>
        private static IDataReader LoadPrivate(int id) {
            // The connection is not wrapped in a using block; it is closed when the returned
            // reader closes.
            AdfConnection connection = App.Session.CreateConnection();
            connection.Open();
            using (AdfCommand command = App.DataManager.GetCommand("adfStickerGet")) {
                command.Connection = connection;
                command.Parameters["@ID"].Value = id;
                AdfDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                // On success the reader is already positioned on the single row, so callers read
                // its columns directly without calling Read.
                if (!reader.Read()) throw new InvalidOperationException("sticker deleted");
                return reader;
            }
        }

        /// <summary>
        /// An unsaved sticker has no row, so nothing happens. For a saved one, the database values
        /// overwrite local unsaved changes to comments, color and bounds.
        /// </summary>
        public void Refresh() {
            if (State != 0) {
                using (IDataReader reader = LoadPrivate(Id)) {
                    Refresh(reader);
                }
            }
        }
        private void Refresh(IDataRecord reader) {
            // Every persisted field except the recipient is overwritten. The settings are parsed
            // last, and a missing Color or Bounds element leaves the current value in place.
            this._id = (int)reader["ID"];
            this._state = (int)reader["State"];
            this._flag = (DocumentFlag)(byte)reader["Flag"];
            this._comments = reader["Comments"].ToString();
            this._created = (DateTime)reader["Created"];
            this._createdBy = (int)reader["CreatedBy"];
            this._modified = (DateTime)reader["Modified"];
            this._modifiedBy = (int)reader["ModifiedBy"];
            ParseSettings(reader["Settings"].ToString());
        }

        /// <summary>
        /// Selector 0 returns all stickers without changing read state; GetUnread uses 1 and marks
        /// each returned sticker read.
        /// </summary>
        public static StickerDocument[] Browse() {
            return Browse(0, false);
        }
        
        public static StickerDocument[] GetUnread() {
            return Browse(1, true);
        }
        

        /// <summary>
        /// State of sticker: everything (0) or unread (1)
        /// </summary>
        /// <param name="stateSelector"></param>
        /// <param name="setRead"></param>
        /// <returns></returns>
        private static StickerDocument[] Browse(int stateSelector, bool setRead) {
            // The list is created before the try block so the catch can return whatever was
            // collected before a SQL error.
            List<StickerDocument> data = new List<StickerDocument>();
            // Only SqlException is caught; any other exception, such as a failed cast or invalid
            // settings XML, reaches the caller.
            try {
                using (AdfConnection adfCon = App.Session.CreateConnection()) {
                    // A successful open clears the offline flag.
                    adfCon.Open(); App.Offline = false;
                    using (AdfCommand adfCom = App.DataManager.GetCommand("adfStickerBrowse")) {
                        adfCom.Connection = adfCon;
                        adfCom.Parameters["@StateSelector"].Value = stateSelector;
                        using (AdfDataReader reader = adfCom.ExecuteReader()) {
                            // The registry entry is looked up once, outside the loop, and used to
                            // mark each row read.
                            Document document = App.DocumentManager.Documents["Adf.Sticker"];
                            while (reader.Read()) {
                                int id = (int)reader["ID"];
                                StickerDocument sd = new StickerDocument(id, (int)reader["State"], (DocumentFlag)(byte)reader["Flag"], reader["Comments"].ToString(), reader["Settings"].ToString(), (DateTime)reader["Created"], (int)reader["CreatedBy"], (DateTime)reader["Modified"], (int)reader["ModifiedBy"]);
                                data.Add(sd);
                                // Each sticker is marked read as soon as its row is read, so if an
                                // error stops the loop partway, the stickers already read stay
                                // marked.
                                if (setRead) document.SetRead(id, true);
                            }
                            // Returning here disposes the reader, the command and the connection,
                            // in that order, through the nested using blocks.
                            return data.ToArray();
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException) {
                // On a SQL error the rows read so far are still returned, possibly none, instead
                // of throwing.
                if (!App.Offline)
                    if (!App.TrySetOnline())
                        App.Offline = true; ;
                // When App.Offline is already set, no reconnect is attempted. Otherwise one failed
                // TrySetOnline call sets the offline flag before the partial array is returned.
                return data.ToArray();
            }
        }
    }
}
