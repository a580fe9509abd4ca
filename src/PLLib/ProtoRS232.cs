using System;
using System.IO.Ports;
using System.Text;

namespace PLLib
{
	/// <summary>
	/// Связь с контроллером через последовательный порт
	/// </summary>
	public class ProtoRS232 : IProto
	{
		#region Реализация
		SerialPort mPort = new SerialPort();
		string mPortName;
		#endregion
		public ProtoRS232()
		{
			// Контроллер передает русский текст в кодировке Windows-1251
			mPort.Encoding = Encoding.GetEncoding(1251);
			mPort.NewLine = "\n";
		}
		public void SetPortName(string aPortName)
		{
			// Имя проверяется при открытии порта, чтобы ошибку получил Connect
			mPortName = aPortName;
		}
		public void SetBaudRate(int aBaudRate)
		{
			mPort.BaudRate = aBaudRate;
		}
		public bool Connected { get { return mPort.IsOpen; } }
		public void Connect()
		{
			mPort.PortName = mPortName;
			mPort.Open();
		}
		public void Disconnect()
		{
			mPort.Close();
		}
		public void Dispose()
		{
			mPort.Dispose();
		}
		public void Send(string aStr)
		{
			mPort.Write(aStr);
		}
		public bool Read(ref string aStr)
		{
			aStr = mPort.ReadLine();
			return true;
		}
		public void Flush()
		{
			mPort.DiscardInBuffer();
		}
		public void SetTimeOut(int aTimeOut)
		{
			mPort.ReadTimeout = aTimeOut;
		}
	}
}
