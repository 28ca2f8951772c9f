using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Garrotro.Adf.Services;

namespace Garrotro.ProjectMate.MspIntegration
{
	#region Enums
	/// <summary>
	/// Enum SaveType
	/// </summary>
	public enum SaveType
	{
		/// <summary>
		/// Do not save.
		/// </summary>
		DoNotSave,
		/// <summary>
		/// Save.
		/// </summary>
		Save,
		/// <summary>
		/// Prompt save.
		/// </summary>
		PromptSave
	}
	#endregion

	#region MsSyncLogger
	/// <summary>
	/// Журнал синхронизации
	/// </summary>
	public sealed class MsSyncLogger
	{
		/// <summary>
		/// The _error count
		/// </summary>
		private int _errorCount = 0;
		/// <summary>
		/// The _warning count
		/// </summary>
		private int _warningCount = 0;
		/// <summary>
		/// The _records
		/// </summary>
		private List<LogRecord> _records = new List<LogRecord>();
		/// <summary>
		/// The _project name
		/// </summary>
		private string _projectName;
		/// <summary>
		/// The _operation type
		/// </summary>
		private OperationMode _operationType = OperationMode.Import;


        /// <summary>
        /// Private constructor: Instance is the only logger, so all sync operations in the process
        /// share its records and counts.
        /// </summary>
        private MsSyncLogger ()
		{}

		/// <summary>
		/// The _instance
		/// </summary>
		public static readonly MsSyncLogger Instance = new MsSyncLogger();
        
		/// <summary>
		/// Добавление сообщения в журнал
		/// </summary>
		/// <param name="message">Сообщение</param>
        public void LogMessage(string message)
        {
            // Messages are counted as warnings; WarningCount equals the number of LogMessage
            // records since the last Clear.
            _warningCount++;
            _records.Add(new LogMessage(message));
        }

		/// <summary>
		/// Добавление сообщения в журнал
		/// </summary>
		/// <param name="message">Сообщение</param>
		/// <param name="args">Параметры сообщения.</param>
        public void LogMessage(string message, params object[] args)
        {
            _warningCount++;
            // String.Format throws on a malformed format or too few args, and then neither the
            // count nor the record changes.
            _records.Add(new LogMessage(String.Format(message, args)));
        }

		/// <summary>
		/// Добавление ошибки в журнал
		/// </summary>
		/// <param name="message">Сообщение</param>
        public void LogError(string message)
        {
            _errorCount++;
            _records.Add(new LogError(message));
        }

		/// <summary>
		/// Добавление ошибки в журнал
		/// </summary>
		/// <param name="exception">Исключение</param>
        public void LogError(Exception exception)
        {
            // Exceptions and plain texts both count as errors.
            _errorCount++;
            _records.Add(new LogError(exception));
        }


		/// <summary>
		/// Gets or sets the name of the current proejct.
		/// </summary>
		/// <value>The name of the current proejct.</value>
		public string CurrentProejctName
		{
			get { return _projectName; }
			set { _projectName = value; }
		}

		/// <summary>
		/// Gets the warning count.
		/// </summary>
		/// <value>The warning count.</value>
		public int WarningCount
        {
            get { return _warningCount; }
        }

		/// <summary>
		/// Gets the error count.
		/// </summary>
		/// <value>The error count.</value>
		public int ErrorCount
        {
            get { return _errorCount; }
        }

		/// <summary>
		/// Gets or sets the type of the operation.
		/// </summary>
		/// <value>The type of the operation.</value>
		public OperationMode OperationType
		{
			get { return _operationType; }
			set { _operationType = value; }
		}

		/// <summary>
		/// Gets the records.
		/// </summary>
		/// <value>The records.</value>
		public IList<LogRecord> Records
        {
            // A new read-only wrapper on each call; it shows later additions and Clear live but
            // cannot change the list.
            get { return new ReadOnlyCollection<LogRecord>(_records); }
        }

		/// <summary>
		/// Очищает журнал.
		/// </summary>
        public void Clear()
        {
            _records.Clear();
			_errorCount = 0;
			_warningCount = 0;
			// Clear sets the project name to empty, not null, so records made afterwards get an
			// empty ProjectName. OperationType is not reset.
			_projectName = String.Empty;
        }
    }
    #endregion

	#region LogRecordType
	/// <summary>
	/// Тип журнала
	/// </summary>
	public enum LogRecordType
	{
		/// <summary>
		/// The message
		/// </summary>
		Message,
		/// <summary>
		/// The error
		/// </summary>
		Error
	}
	#endregion

	#region LogRecord
	/// <summary>
	/// Запись в журнале
	/// </summary>
	public abstract class LogRecord
	{
		#region Private data
		/// <summary>
		/// The _time
		/// </summary>
		private DateTime _time;
		/// <summary>
		/// The _text
		/// </summary>
		private string _text = String.Empty;
		/// <summary>
		/// The _project name
		/// </summary>
		private string _projectName = String.Empty;
		#endregion

		#region .ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="LogRecord"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		protected LogRecord(string text)
			: base()
		{
			_time = DateTime.Now;
			_text = text;
			// Each record takes the logger's project name at creation, so set CurrentProejctName
			// before logging for that project.
			_projectName = MsSyncLogger.Instance.CurrentProejctName;
		}

		#endregion

		#region Public Properties
		/// <summary>
		/// Тип записи
		/// </summary>
		/// <value>Тип записи.</value>
		public abstract int RecordType { get; }

		/// <summary>
		/// Время записи в журнал
		/// </summary>  
		/// <value>The time.</value>
		public DateTime Time
		{
			get { return _time; }
		}

		/// <summary>
		/// Сообщение
		/// </summary>
		/// <value>Сообщение</value>
		public virtual string Text
		{
			get { return _text; }
		}

		/// <summary>
		/// Gets the name of the project.
		/// </summary>
		/// <value>The name of the project.</value>
		public string ProjectName
		{
			get { return _projectName; }
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Gets the <see cref="System.String"/> that represents current <see cref="Object"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents current <see cref="Object"/>.</returns>
		public override string ToString()
		{
			// RecordType is the int value, so the label column shows 0 or 1, left-aligned to width
			// 7.
			return String.Format("{0} ({1,-7}): {2}", Time, RecordType, Text);
		} 
		#endregion
	}
	#endregion

	#region LogMessage
	/// <summary>
	/// Сообщение
	/// </summary>
	public class LogMessage : LogRecord
	{
		#region .ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="LogMessage"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
        internal LogMessage(string text)
            : base(text)
        { }
		#endregion

		#region Public properties
		/// <summary>
		/// Тип записи
		/// </summary>
		/// <value></value>
		public override int RecordType
		{
			get { return (int)LogRecordType.Message; }
		} 
		#endregion
	}
    #endregion

	#region LogError
	/// <summary>
	/// Ошибка
	/// </summary>
	public class LogError : LogRecord
	{
		#region Private data
		/// <summary>
		/// The _exception
		/// </summary>
		private Exception _exception = null;
		#endregion

		#region .ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="LogError"/> class.
		/// </summary>
		/// <param name="exception">The exception.</param>
		internal LogError(Exception exception)
			: base(exception.Message)
		{
			// exception.Message is read in the base call first, so a null exception throws
			// NullReferenceException.
			_exception = exception;		
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogError"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
        internal LogError(string text)
            : base(text)
        { }
		#endregion

		#region Public properties
		/// <summary>
		/// Gets the text.
		/// </summary>
		/// <value></value>
		public override string Text
		{
			get
			{
				// A record made from plain text returns its stored text; otherwise each read asks the
				// message box service for the text.
				if (_exception == null)
					return base.Text;
				IMessageBoxService ms = ServiceManager.GetService<IMessageBoxService>();
				string s = ms.GetExceptionMessage(_exception);
				// Lines of the exception text are trimmed and joined with single spaces; e.g.
				// "Failed\r\n  at task 5\r\n" becomes "Failed at task 5 " with a trailing space.
				string[] strs = s.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
				string ret = String.Empty;
				for (int i = 0; i < strs.Length; i++)
				{
					ret += strs[i].Trim() != String.Empty ? strs[i].Trim() + " " : String.Empty;
				}
				return ret;
			}
		}

		/// <summary>
		/// Исключение
		/// </summary>
		public Exception Exception
		{
			get { return _exception; }
		}

		/// <summary>
		/// Тип записи
		/// </summary>
		/// <value></value>
		public override int RecordType
		{
			get { return (int)LogRecordType.Error; }
		} 
		#endregion
	}
	#endregion
}
