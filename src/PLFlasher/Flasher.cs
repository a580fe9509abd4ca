/*
 * Writes a firmware image through the controller's bootloader on a background thread. The worker
 * sends "boot\r" and skips lines until the greeting. It then sends the image as hex lines, each of
 * which must be answered "*", and ends with "end\r", which must be answered ">". SetProto must
 * come first, because the worker uses mProto directly. Its events are raised on the worker thread,
 * with any OnError coming before OnComplete.
 */
using System;
using System.IO;
using System.Threading;

namespace PLFlasher
{
	/// <summary>
	/// Запись прошивки в контроллер через его загрузчик
	/// </summary>
	public class Flasher
	{
		#region Реализация
		/// <summary>
		/// A 200-byte image goes out as blocks of 64, 64, 64 and 8 bytes, and each line holds twice
		/// as many hex digits as it has bytes.
		/// </summary>
		const int cBlockSize = 64;
		const int cTimeOut = 2000;
		PLLib.IProto mProto;
		byte[] mImage;
		#endregion
		public delegate void OpCompletedDelegate(bool result);
		public delegate void ErrorHandler(string Error);
		public delegate void FlashingProgress(int TotalBytes, int Left);
		public event OpCompletedDelegate OnComplete;
		public event ErrorHandler OnError;
		public event FlashingProgress OnFlashProgress;

		public void SetProto(PLLib.IProto aProto)
		{
			mProto = aProto;
		}

		/// <summary>
		/// Запускает запись в отдельном потоке и сразу возвращается
		/// </summary>
		public void Write(byte[] aImage)
		{
			mImage = aImage;
			Thread aThread = new Thread(WriteImage);
			aThread.IsBackground = true;
			aThread.Start();
		}

		void WriteImage()
		{
			bool aResult = false;
			string aError = null;
			try
			{
				if (!mProto.Connected)
					mProto.Connect();
				mProto.SetTimeOut(cTimeOut);
				// Dropping unread input keeps old text from matching the bootloader greeting
				// below.
				mProto.Flush();
				mProto.Send("boot\r");
				string aStr = "";
				// Переход в загрузчик: ждем его приветствия, остальное пропускаем
				do
					mProto.Read(ref aStr);
				while (aStr.IndexOf("ootloader") < 0);

				for (int aOfs = 0; aOfs < mImage.Length; aOfs += cBlockSize)
				{
					int aLen = Math.Min(cBlockSize, mImage.Length - aOfs);
					mProto.Send(":" + BitConverter.ToString(mImage, aOfs, aLen).Replace("-", "") + "\r");
					WaitAnswer("*");
					// Left is the number of bytes still to send: for 200 bytes it is 136 after the
					// first block and 0 after the last.
					if (OnFlashProgress != null)
						OnFlashProgress(mImage.Length, mImage.Length - aOfs - aLen);
				}
				mProto.Send("end\r");
				WaitAnswer(">");
				aResult = true;
			}
			catch (TimeoutException)
			{
				aError = "Контроллер не отвечает!";
			}
			catch (InvalidDataException e)
			{
				aError = e.Message;
			}
			catch
			{
				aError = "Ошибка доступа к порту ввода-вывода!";
			}
			if (aError != null && OnError != null)
				OnError(aError);
			if (OnComplete != null)
				OnComplete(aResult);
		}

		/// <summary>
		/// Reads exactly one line and compares it whole, without CR and LF, so "*\r\n" passes and
		/// "* ok" raises InvalidDataException; a timeout passes through as TimeoutException.
		/// </summary>
		void WaitAnswer(string aAnswer)
		{
			string aStr = "";
			mProto.Read(ref aStr);
			aStr = aStr.Replace("\r", "").Replace("\n", "");
			if (aStr != aAnswer)
				throw new InvalidDataException("Неверный ответ контроллера: " + aStr);
		}
	}
}
