using System;

namespace PLLib
{
	/// <summary>
	/// Канал связи с контроллером
	/// </summary>
	public interface IProto : IDisposable
	{
		bool Connected { get; }
		void Connect();
		void Disconnect();
		void Send(string aStr);
		/// <summary>
		/// Читает одну строку. По истечении таймаута - TimeoutException
		/// </summary>
		bool Read(ref string aStr);
		/// <summary>
		/// Сбрасывает принятые и не прочитанные данные
		/// </summary>
		void Flush();
		/// <summary>
		/// Таймаут чтения в мс, -1 - ждать без ограничения
		/// </summary>
		void SetTimeOut(int aTimeOut);
	}
}
