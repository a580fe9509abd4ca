/*
 * Wraps a PLLib.IProto link to a controller. Commands go out ending in a carriage return, and
 * reply lines are read until one starts with a status character. The result is mapped to TresCodes
 * or raised as ECommunication. A static monitor and a per-instance busy flag guard each exchange,
 * so Execute returns resBusy instead of waiting. CmdHyst keeps entered command strings with a
 * cursor for stepping back and forward.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Collections;

namespace PLC1x
{
	#region CmdHyst
	/// <summary>
	/// Add moves the cursor past the last entry, so the first GetBack returns the newest command.
	/// GetFwd at the last entry returns an empty string.
	/// </summary>
	public class CmdHyst
	{
		#region Реализация
		ArrayList mCommands = new ArrayList();
		int mPosition;
		#endregion
		public void Add(string aStr)
		{
			mCommands.Add(aStr);
			mPosition = mCommands.Count;
		}
		public string GetBack()
		{
			if (mPosition > 0)
				mPosition--;
			// On an empty list, index 0 is out of range and the catch returns an empty string.
			try
			{
				return mCommands[mPosition].ToString();
			}
			catch
			{
				return "";
			}
		}
		public string GetFwd()
		{
			if (mPosition < mCommands.Count)
				mPosition++;
			if (mPosition < mCommands.Count)
				return mCommands[mPosition].ToString();
			else
				return "";
		}
	}	
	#endregion

	#region Исключения
	public class ECommunication : Exception
	{
		#region Реализация
		Communicator.TresCodes PLCCode = Communicator.TresCodes.resUnknown;
		string PLCError = "";
		#endregion
		public ECommunication(string aMessage) : base(aMessage)
		{
		}
		public ECommunication(string aMessage, string Error)
			: base(aMessage)
		{
			// A controller error text always sets the code to resError.
			PLCCode = Communicator.TresCodes.resError;
			PLCError = Error;
		}
		public Communicator.TresCodes Code { get { return PLCCode; } }

		public ECommunication(string aMessage, Communicator.TresCodes aCode) : base (aMessage)
		{
			PLCCode = aCode;
		}
	}
	#endregion

	#region Communicator
	public class Communicator : IDisposable
	{
		const int cDefTimeout = 500;
		PLLib.IProto mProto;
		bool mConnected;
		bool mBusy;
		public bool Connected { get { return mConnected; } }
		private bool Busy { get { return mBusy; } }
		public delegate void ExecProgressDelegate(int aOfs);
		public event ExecProgressDelegate OnExecute;
		/// <summary>
		/// Shared by all instances, while mBusy is per instance. Monitor is reentrant, so mBusy is
		/// what rejects a second Lock on the same thread.
		/// </summary>
		static object semaphore = new object();
		/// <summary>
		/// On success it returns true while still holding the monitor, and the caller must call
		/// Unlock on the same thread.
		/// </summary>
		public bool Lock(int aTimeOut)
		{
			if (!Monitor.TryEnter(semaphore, aTimeOut))
				return false;
			if (mBusy)
			{
				Monitor.Exit(semaphore);
				return false;
			}
			else
				return mBusy = true;
		}
		public void Unlock()
		{
			mBusy = false;
			Monitor.Exit(semaphore);
		}
		public Communicator(PLLib.IProto aProto)
		{
			SetProto(aProto);
		}
		public void Dispose()
		{
			if (mProto!=null)
				mProto.Dispose();
		}
		public void SetProto(PLLib.IProto aProto)
		{
			if (mProto != null && mProto.Connected)
				mProto.Disconnect();
			mProto = aProto;
			// Monitor.Exit throws when the thread does not hold the lock, as during construction,
			// and the catch absorbs that.
			try
			{
				Unlock();
			}
			catch
			{
			}
		}

		public bool Connect()
		{
			try
			{
				mProto.Connect();
			}
			catch
			{
				throw new ECommunication("Не удалось открыть последовательный порт!");
			}
			string aResult;
			// A "V" probe. A busy reply still counts as a working link.
			TresCodes aCode = Execute("V", out aResult);
			mConnected = ((aCode == TresCodes.resSuccess) || (aCode == TresCodes.resBusy));
			return mConnected;
		}

		#region Общение с контроллером
		public void SendCommand(string aCmd)
		{
			try
			{
				mProto.Send(aCmd + "\r");
			}
			catch
			{
				throw new ECommunication("Ошибка доступа к порту ввода-вывода!");
			}
		}
		bool ReadString(out string aResult)
		{
			bool aRes = false;
			string aBuff = "";
			try
			{
				aRes = mProto.Read(ref aBuff);
			}
			catch
			{
				throw new ECommunication("Ошибка доступа к порту ввода-вывода!");
			}
			aResult = ClearCRLF(aBuff);
			return aRes;
		}
		private string ClearCRLF(string aStr)
		{
			aStr = aStr.Replace("\r", "");
            return aStr.Replace("\n", "");
		}

		public enum TresCodes { resSuccess, resError, resGoOn, resBusy, resBootloader, resUnknown  }
		public TresCodes Execute(string aCmd)
		{
			string aRes;
			return Execute(aCmd, out aRes);
		}
		public TresCodes Execute(string aCmd, out string aResult)
		{
			return Execute(aCmd, out aResult, cDefTimeout);
		}
		public TresCodes Execute(string aCmd, out string aResult, int aTimeOut)
		{
			aResult = "";
			// A zero timeout means an exchange already in progress yields resBusy at once.
			if (!Lock(0))
				return TresCodes.resBusy;
			string str = "";
			int aProgress;
			TresCodes aCode;

			try
			{
				mProto.Flush();
				mProto.SetTimeOut(aTimeOut);
				try
				{
					mProto.Send(aCmd + "\r");
				}
				catch
				{
					throw new ECommunication("Ошибка доступа к порту ввода-вывода!");
				}
				// Reads lines until one is classified as something other than resUnknown.
				// Unclassified lines, empty ones included, collect in aResult with CRLF. For
				// example, replies "abc" then ">" give resSuccess and aResult "abc" once the
				// trailing CRLF is cut.
				do
				{
					mProto.Read(ref str);
					str = ClearCRLF(str);
					aProgress = 0;
					if (str.Length > 0)
					{
						switch (str[0])
						{
							case '!':
								aCode = TresCodes.resError;
								aResult += str + "\r\n";
								break;
							case '*':
								aCode = TresCodes.resGoOn;
								break;
							case '>':
								aCode = TresCodes.resSuccess;
								break;
							case '@':
								aCode = TresCodes.resUnknown;
								if (OnExecute!=null)
								if (int.TryParse(str.Substring(1), out aProgress))								
									OnExecute(aProgress);
								// In a do-while, continue jumps to the condition, which repeats
								// because aCode is resUnknown. Progress lines are not added to
								// aResult.
								continue; //Для простоты считаем что это просто анализируемое нами эхо потока
							case '-':
								// A dash followed by a space means busy. Any other dash line is
								// kept as text.
								if (str.Length > 1 && str[1] == ' ')
								{
									aCode = TresCodes.resBusy;
									break;
								}
								else
								{
									aCode = TresCodes.resUnknown;
									aResult += str + "\r\n";								
								}
								break;
							default:
								aCode = TresCodes.resUnknown;
								aResult += str + "\r\n";
								break;
						}
					}
					else
					{
						aCode = TresCodes.resUnknown;
						aResult += "\r\n";
					}
				} while (aCode == TresCodes.resUnknown);
				if (aResult!="")
					aResult = aResult.Substring(0, aResult.Length - 2);
			}
			catch (TimeoutException)
			{
				// If the text gathered before the timeout, after its first character, begins with
				// "ootload", the call returns resBootloader instead of throwing.
				if (aResult != null && aResult.Length>5 && aResult.Substring(1).StartsWith("ootload"))
					return TresCodes.resBootloader;
				else
					throw new ECommunication("Контроллер не отвечает!");
			}
			catch
			{
				// This also catches the ECommunication thrown around Send and replaces it with one
				// carrying the same message.
				throw new ECommunication("Ошибка доступа к порту ввода-вывода!");
			}
			finally
			{
				// Runs on every exit, returns and throws alike, so the flag and monitor are always
				// released.
				Unlock();
			}
			return aCode;
		}
		#endregion
	}
	#endregion
}
