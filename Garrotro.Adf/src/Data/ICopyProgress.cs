using System;
using System.Windows.Forms;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Интерфейс, который необходимо реализовать объекту, 
	/// перемещающему большие объемы данных.<br/>
	/// Объекты, запускающие операции по перемещению больших объемов данных будут
	/// отображать индикатор хода выполнения и давать возможность прерывания операции
	/// пользователем, при условии, что их загрузчик предоставит обработку событий этого
	/// интерфейса.<br/>
	/// <code><b>Usage</b><br/>
	/// public void Method(ICopyProgress progress)<br/>
	/// {<br/>
	///		<blockquote>progress.Initialize(source.Length);<br/>
	///		while ((read = source.Read(buffer, 0, 4096)) != 0)<br/>
	///		{<br/>
	///		<blockquote>if (progress.CanCancel)<br/>
	///		<blockquote>{ throw new UserCancelException(); }<br/></blockquote>
	///		target.Write(buffer, 0, read);<br/>
	///		progress.Progress(read);<br/></blockquote>
	///		}<br/>
	///		progress.Complete();<br/></blockquote>
	///}<br/>
	/// </code>
	/// </summary>
	public interface ICopyProgress
	{
		/// <summary>
		/// Сигнал о начале копирования
		/// </summary>
		/// <param name="length">Длина копируемых данных (байт)</param>
		void Initialize(int length);

		/// <summary>
		/// Сигнал о достижении
		/// </summary>
		void Progress(int write);

		/// <summary>
		/// Сигнал о завершении копирования
		/// </summary>
		void Complete();

		/// <summary>
		/// Может ли быть прервано копирование в ответ на действие пользователя.
		/// </summary>
		bool CanCancel { get; }

		/// <summary>
		/// Требование к обработчику немедленно прервать операцию копирования и 
		/// сделать возможным последующие вызовы методов этого интерфейса.
		/// </summary>
		event EventHandler Cancel;
	}
}
