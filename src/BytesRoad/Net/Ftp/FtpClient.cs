using System;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace BytesRoad.Net.Ftp
{
	/// <summary>
	/// Carries a single FtpItem, which is set once in the constructor and exposed read-only.
	/// </summary>
	public class NewFtpItemEventArgs : EventArgs {
		private FtpItem _item = null;
		public NewFtpItemEventArgs(FtpItem item){
			_item = item;
		}
		public FtpItem Item{
			get	{return _item;}
		}
	}

	public class CommandSentEventArgs : EventArgs {
		private string _cmd;
		public CommandSentEventArgs(string command){
			_cmd = command;
		}
		public string Command {
			get{return _cmd;}
		}
	};

	public class ResponseReceivedEventArgs : EventArgs {
		private FtpResponse _response;
		public ResponseReceivedEventArgs(FtpResponse response){
			_response = response;
		}
		public FtpResponse Response {
			get{return _response;}
		}
	}
	
	/// <summary>
	/// Reports transfer progress. LastTransfered holds the byte count of the latest chunk, and
	/// WholeTransfered holds the running total. Data is visible only inside the assembly.
	/// </summary>
	public class DataTransferedEventArgs  	{
		private byte[] _data;
		private int _lastTransfered;
		private int _wholeTransfered;
		
		internal DataTransferedEventArgs(byte[] data, int lastTransfered, int wholeTransfered)		{
			_data = data;			_lastTransfered = lastTransfered;
			_wholeTransfered = wholeTransfered;
		}
		
		internal byte[] Data		{
			get {
				return _data;
			}
		}		
		public int LastTransfered		{
			get {
				return _lastTransfered;
			}
		}
		
		public int WholeTransfered		{
			get {
				return _wholeTransfered;
			}
		}
	}
}
