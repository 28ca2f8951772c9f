using System;
using System.Collections.Generic;
using System.Linq;
using Garrotro.Adf;
using Garrotro.Adf.Logging;

namespace Garrotro.ProjectMate.ExchangeSync
{
	/// <summary>
	///     Реализует ограниченную логику отправки сообщений об ошибках во внешние сервисы:
	///     Поддерживается лимит в определённое количество сообщений в час
	///     Поддерживается группировка однотипных ошибок В окрестности 1 вызова команды отправки в Send выполняются действия,
	///     перечисленные ниже.
	///     1.	Помещение в кеш ошибок Dictionary[string, Queue(DateTime)], где ключом является строка из сообщения и типа ошибки,
	///     в которой игнорируется Source и время, значением Queue от DateTime появлений каждой конкретной ошибки.
	///     Обоснование игнорирования атрибута Source: при проверке синтетическим тестом возникала ошибка, на которую
	///     был выставлен лимит в 200 сообщений в сутки, и приведённая реализация гарантирует,
	///     что в любой момент времени не будет отправлено сообщений больше, чем 200.
	///     Если в последние 60 минут было количество сообщений с определённым ключом не меньше лимита, сообщение отправлено
	///     не будет.
	/// </summary>
	/// <remarks>Необходимо следить за переполнением памяти кешем ExceptionAppearTimes</remarks>
	public class ExternalExceptionLogger
	{
		private readonly List<IExceptionLoggerTarget> targets;
		private readonly IDateTimeService dateTimeService;
		private readonly int throttleHourlyLimit;
		private ILogger logger;

		public ExternalExceptionLogger(List<IExceptionLoggerTarget> targets, IDateTimeService dateTimeService,
			int throttleHourlyLimit)
		{
			this.targets = targets;
			this.dateTimeService = dateTimeService;
			this.throttleHourlyLimit = throttleHourlyLimit;
			ExceptionAppearTimes = new Dictionary<string, Queue<DateTime>>();
		}

		public void SetLogger(ILogger logger)
		{
			this.logger = logger;
		}

		private Dictionary<string, Queue<DateTime>> ExceptionAppearTimes { get; }

		public void Send(Exception exception)
		{
			// A limit of -1 turns throttling off: every report goes to all targets and nothing is
			// recorded in the cache.
			if (throttleHourlyLimit == -1)
			{
				// throttling was turned off
				SendToAllTargets(exception);
				return;
			}

			var processResult = ProcessException(exception);

			if (!processResult.ShouldSend)
			{
				// The logger stays null until SetLogger is called, so logging is skipped until
				// then.
				logger?.LogMessage(LogLevel.Info,
					"Исчерпан лимит сообщений в час для внешних сервисов приема ошибок. Отправка возобновится в {0}",
					processResult.LastException?.AddHours(1).ToUniversalTime());
				return;
			}

			logger?.LogMessage(LogLevel.Info, "Отправка сообщения во внешние сервисы. Ещё будет отправлено: {0}",
				processResult.ExceptionsLeft);

			SendToAllTargets(exception);
		}

		private ExceptionProcessResult ProcessException(Exception exception)
		{
			// группируем ошибки по сообщению и типу, исходный код (Source) у них может отличаться, а мы ограничиваем поток ошибок 
			var hash = $"{exception.Message}_{exception.GetType()}";

			// The first occurrence of a key is always sent and starts its queue of occurrence
			// times.
			if (!ExceptionAppearTimes.ContainsKey(hash))
			{
				var queue = new Queue<DateTime>();
				queue.Enqueue(dateTimeService.Now);
				ExceptionAppearTimes.Add(hash, queue);
				return new ExceptionProcessResult(true, throttleHourlyLimit - 1,
					dateTimeService.Now.ToUniversalTime());
			}

			var items = ExceptionAppearTimes[hash];
			// Only times from the last 60 minutes count. Older entries stay in the queue but are
			// ignored.
			var requestsSentLastHour = items.ToArray().Where(time => time > dateTimeService.Now.AddHours(-1)).Count();

			if (requestsSentLastHour < throttleHourlyLimit)
			{
				//если в очереди на одно время больше нужного, то убираем самое старое
				if (items.Count == throttleHourlyLimit + 1)
					items.Dequeue();

				items.Enqueue(dateTimeService.Now);
				// Reports how many more sends remain. For example, a limit of 200 with 5 sends in
				// the last hour leaves 200 - 5 - 1 = 194.
				return new ExceptionProcessResult(true, throttleHourlyLimit - requestsSentLastHour - 1,
					dateTimeService.Now.ToUniversalTime());
			}
			else
			{
				// A skipped send is not enqueued, so skipped reports never push back the resume
				// time.
				return new ExceptionProcessResult(false, 0, items.Max(e => e).ToUniversalTime());
			}
		}

		private void SendToAllTargets(Exception exception)
		{
			// Targets are called in list order. An exception from one target stops the targets
			// after it.
			foreach (var target in targets)
				target.Send(exception);
		}
	}
}
