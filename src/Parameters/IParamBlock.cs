using System;

namespace PLC1x.Parameters
{
	public delegate void ParamsChangedDelegate(bool aModified);

	/// <summary>
	/// Блок параметров контроллера на вкладке "Контроллер"
	/// </summary>
	public interface IParamBlock
	{
		void SetCommunicator(Communicator aComm);
		event ParamsChangedDelegate OnChange;
		void NeedFocus();
		void ReadParameters();
		void StoreParameters();
		bool Changed { get; set; }
	}
}
