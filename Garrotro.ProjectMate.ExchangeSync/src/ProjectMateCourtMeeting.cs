/*
 * Wraps an internal court-meeting record, held in Native, and presents it as a common appointment
 * with categories by passing most properties straight through to that record. Update, Clone and
 * FromXml all go through XML: the record's ToXml text is parsed back into a new internal record,
 * which then replaces or backs the wrapper. FileAs and Comments are computed on read. Comments
 * adds a generated block of court details after a splitter line. Its setter cuts that block off,
 * so only the user's own text is stored back.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Text;
using Garrotro.Adf.Logging.Instrumentation;

using Garrotro.ProjectMate.ExchangeSync.Properties;

namespace Garrotro.ProjectMate.ExchangeSync
{
    public class ProjectMateCourtMeeting : ProjectMateItem, ICommonAppointment, IItemWithCategories
    {
        /// <summary>
        /// BuildComments writes this line between the user's text and the generated block, and
        /// SplitComments cuts at its first occurrence. Changing the value would stop comments saved
        /// with the old line from being split.
        /// </summary>
        public const string CommentsSplitterMagicLine = "=====================";

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="native"></param>
        public ProjectMateCourtMeeting(IProjectMateCourtMeetingInternal native)
        {
            Native = native;
        }

        /// <summary>
        /// All state lives in this record. Update swaps it for a new object, so anything still
        /// holding the old internal object no longer sees this wrapper's data.
        /// </summary>
        private IProjectMateCourtMeetingInternal Native { get; set; }

        /// <summary>
        /// Обновить информацию на основе xml-источника.
        /// </summary>
        /// <param name="reader">Источник информации</param>
        public void Update(XmlReader reader)
        {
            // Replaces the whole record rather than merging fields; the constructor reads the item
            // from the reader's current position.
            Native = new ProjectMateCourtMeetingInternal(reader);
        }

        /// <summary>
        /// Обновить информацию на основе Xml-строки.
        /// </summary>
        /// <param name="xml">Строка, содержащая информацию</param>
        public void Update(string xml)
        {
            // Both readers are disposed once parsing ends, so the new record keeps no link to the
            // string.
            using (var stringReader = new StringReader(xml))
            {
                using (var reader = XmlReader.Create(stringReader))
                {
                    Update(reader);
                }
            }
        }

        /// <summary>
        /// Обновить информацию на основе другого элемента.
        /// </summary>
        /// <param name="source">Источник информации</param>
        public virtual void Update(ProjectMateCourtMeeting source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // Serializing the source and parsing it again gives this wrapper its own internal
            // object instead of sharing the source's.
            Update(source.ToXml());
        }

        /// <summary>
        /// Клонировать элемент.
        /// </summary>
        /// <returns>Копия элемента.</returns>
        public virtual ProjectMateCourtMeeting Clone()
        {
            // The copy holds only what ToXml writes out, and it is separate from this instance's
            // record.
            using (var stringReader = new StringReader(ToXml()))
            {
                using (var xmlReader = XmlReader.Create(stringReader))
                {
                    return new ProjectMateCourtMeeting(new ProjectMateCourtMeetingInternal(xmlReader));
                }
            }
        }

        #region ICommonAppoingment
		public override int Id
		{
            get { return Native.Id; }
		}

        public override string ClassName
        {
            get { return ("Pjm10.CourtMeeting"); }
        }

    	public string FileAs
	    {
	        get
            {
                // If CourtInstitution is empty, the plain resource text is used. Otherwise the
                // short court name fills the format, falling back to Code when the short name is
                // empty.
                string courtMeetingPlace = string.IsNullOrEmpty(Native.CourtInstitution) ? Resources.Schedule_CourtMeeting : string.Format(
                    Resources.Schedule_CourtMeeting_In, String.IsNullOrEmpty(Native.CourtInstitutionShortName) ? Native.Code : Native.CourtInstitutionShortName);
                // When the case number equals the project number it is shown once, as "N1 |
                // place". Otherwise both appear, as "P1 | N1 | place".
                return Native.LegalCaseNumber == Native.ProjectNumber
                    ? string.Format("{0} | {1}", Native.LegalCaseNumber, courtMeetingPlace)
                    : string.Format("{0} | {1} | {2}", Native.ProjectNumber, Native.LegalCaseNumber, courtMeetingPlace);
            }
            set
            {
                // The getter above builds its text without reading this field; BuildComments shows
                // it under "Предмет спора".
                Native.FileAs = value;
            }
        }

    	public string Comments
	    {
            get { return BuildComments(); }
            // Stripping from the splitter on means text first read from the getter and then
            // written back does not pile up another copy of the generated block.
            set { Native.Comments = SplitComments(value); }
	    }

		public ICategoryList Categories
		{
            get { return Native.Categories; }
		}
		
        public DateTime? Reminder
		{
            get { return Native.Reminder; }
            set { Native.Reminder = value; }
		}

		public int ReminderMinutesBeforeStart
		{
            get { return Native.ReminderMinutesBeforeStart; }
            set { Native.ReminderMinutesBeforeStart = value; }
		}

		public DateTime Start
		{
            get { return Native.Start; }
            set { Native.Start = value; }
		}

		public DateTime End
		{
            get { return Native.End; }
            set { Native.End = value; }
		}

		public TimeSpan Duration
		{
            get { return Native.Duration; }
		}

        public DateTime Created
        {
            get { return Native.Created; }
        }

        public DateTime Modified
		{
            get { return Native.Modified; }
		}

        public DateTime? SyncTime
		{
            get { return Native.SyncTime; }
		}

        public long RowVersion
		{
            get { return Native.RowVersion; }
		}

        public string ExchangeId
        {
            get { return Native.ExchangeId; }
            set { Native.ExchangeId = value; }
        }

        public bool IsSynchronizedWithKadArbitr
        {
            get { return Native.IsSynchronizedWithKadArbitr; }
        }

        #endregion

        /// <summary>
        /// Получить xml-представление элемента.
        /// </summary>
        /// <returns>Строка, содержащая xml.</returns>
        public override string ToXml()
        {
            return Native.ToXml();
        }

        /// <summary>
        /// Создать элемент на основе Xml источника .
        /// </summary>
        /// <param name="xml">Строка, содержащая информацию.</param>
        /// <returns>Экземпляр элемента.</returns>
        public static ProjectMateCourtMeeting FromXml(string xml)
        {
            using (var stringReader = new StringReader(xml))
            {
                var readerSettings = new XmlReaderSettings
                {
                    
                };
                using (var reader = XmlReader.Create(stringReader, readerSettings))
                {
                    return new ProjectMateCourtMeeting(new ProjectMateCourtMeetingInternal(reader));
                }
            }
        }

        public override string ToString()
        {
            // Uses the computed FileAs, so the text depends on the court and case fields, not on
            // the stored title.
            return FileAs + "[" + Id + "], начало: " + Start.ToString("yyyy-MM-dd HH:mm");
        }

        private string BuildComments()
        {
            // Added after the generated block to tell app users that the lines below the splitter
            // are rebuilt from the record.
            const string commentsForApp = "Внимание! Не редактируйте информацию ниже черты.\n\n" +
                                          "Для того, чтобы отредактировать эту информацию\n" +
                                          "необходимо перейти в карточку судебного заседания в ProjectMate.";
            // Order: stored user comments, splitter, attribute lines, notice, each separated by a
            // blank line.
            const string fullComments = "{0}\n\n{1}\n\n{2}\n\n{3}";
            string generatedComments;

            var stringToAdd = new StringBuilder("")
                .AppendAttribute("Предмет спора", Native.FileAs)
                .AppendAttribute("Инстанция", Native.InstanceType)
                .AppendAttribute("Суд", Native.CourtInstitution)
                .AppendAttribute("ВКС", Native.VideoconferencingCourtInstitution)
				.AppendAttribute("к.", Native.Room)
                .AppendAttribute("Судья", Native.Judge)
                .AppendAttribute("Секретарь", Native.Secretary)
                .AppendAttribute("Телефон секретаря", Native.SecretaryPhone)
                .AppendAttribute("Статус завершения", Native.Result)
                .AppendAttribute("Дата следующего заседания", ShowOnlyNextCourtMeetingDate())
                .AppendAttribute("Срок обжалования", ShowOnlyAppealTermDate())
                .AppendAttribute("Ссылка на дело", Native.LegalCaseWebPageLink)
                .AppendAttributeInline("Сторона", Native.LegalCaseSide)
                .AppendAttribute(" ", Native.LegalCaseParticipants)
                .ToString();

            // If the attribute chain yields nothing, the stored text is returned without a
            // splitter, so SplitComments will later pass it through unchanged.
            if (!String.IsNullOrEmpty(stringToAdd))
            {
                generatedComments = String.Format(fullComments, Native.Comments, CommentsSplitterMagicLine, stringToAdd, commentsForApp);
            }
            else
            {
                generatedComments = Native.Comments;
            }
            return generatedComments;
        }

        private DateTime? ShowOnlyNextCourtMeetingDate()
        {
            // The next-meeting date is passed only when the result id is 1 or 2; otherwise an
            // empty value goes to AppendAttribute.
            if ((Native.CourtMeetingResultId == 2) || (Native.CourtMeetingResultId == 1))
            {
                return Native.NextCourtMeetingDate;
            }
            return new DateTime?();
        }

        private DateTime? ShowOnlyAppealTermDate()
        {
            // The appeal term is passed only for result id 6, and an empty value otherwise.
            if (Native.CourtMeetingResultId == 6)
            {
                return Native.TermOfAppeal;
            }
            return new DateTime?();
        }

        private string SplitComments(string comments)
        {
            // A null value, or text without the splitter, is returned as given.
            if (comments != null && comments.Contains(CommentsSplitterMagicLine))
            {
                // Keeps the text before the first splitter and trims newlines and spaces at both
                // ends, but not '\r'. For example, "Note\n\n=====...\n\nСуд: X" becomes "Note".
                return comments.Substring(0, comments.IndexOf(CommentsSplitterMagicLine)).Trim(new[] { '\n', ' ' });
            }
            return comments;
        }
    }
}
