/*
 * Implements a small FTP client over TcpClient, along with the data types that it and its callers
 * use. Each public operation follows the same path. SendCommand writes one CRLF-terminated command
 * on the control connection, and ReadResponse reads the full reply. Expect then checks that
 * reply's class (1, 2 or 3) and throws an IOException when it differs. Transfers first ask for a
 * passive data address with PASV, dial it through OpenSocket, issue LIST or STOR, move the bytes,
 * and finally read the closing reply on the control connection. Connect must run first, since it
 * creates the socket and the reader that every later call uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

namespace BytesRoad.Net.Ftp
{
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

	public enum FtpItemType {
		File,
		Directory
	}

	/// <summary>
	/// One entry of a directory listing.
	/// </summary>
	public class FtpItem {
		private string _name;
		private long _size;
		private FtpItemType _itemType;
		public FtpItem(string name, long size, FtpItemType itemType){
			_name = name;
			_size = size;
			_itemType = itemType;
		}
		public string Name {
			get{return _name;}
		}
		public long Size {
			get{return _size;}
		}
		public FtpItemType ItemType {
			get{return _itemType;}
		}
	}

	/// <summary>
	/// A server's reply: its three-digit code and its text (every line of a multi-line reply).
	/// </summary>
	public class FtpResponse {
		private int _code;
		private string _text;
		public FtpResponse(int code, string text){
			_code = code;
			_text = text;
		}
		public int Code {
			get{return _code;}
		}
		public string Text {
			get{return _text;}
		}
	}

	/// <summary>
	/// FTP client over one control connection. Data connections are passive (PASV). Each
	/// timeout is in milliseconds, -1 for none. A refused command throws with the server's reply.
	/// Dispose closes the control connection.
	/// </summary>
	public class FtpClient : IDisposable {
		// perms, links, owner, group, size, month, day, time or year, name (may hold spaces)
		private static readonly Regex listLine = new Regex(@"^([-dlcbps])\S*\s+\d+\s+\S+\s+\S+\s+(\d+)\s+\S+\s+\S+\s+\S+\s(.+)$");
		private bool _passiveMode;
		/// <summary>
		/// _control carries commands and replies, while _reader wraps the same stream and buffers
		/// ahead. Every reply line must therefore be read through _reader, or the bytes it already
		/// buffered would be skipped.
		/// </summary>
		private TcpClient _control;
		private StreamReader _reader;

		public bool PassiveMode {
			get{return _passiveMode;}
			set{_passiveMode = value;}
		}

		/// <summary>
		/// Opens the control socket and consumes the server's greeting, which must be a 2xx reply;
		/// any other class throws.
		/// </summary>
		public void Connect(int timeout, string host, int port){
			_control = OpenSocket(timeout, host, port);
			_reader = new StreamReader(_control.GetStream(), Encoding.UTF8);
			Expect(ReadResponse(), 2);
		}

		/// <summary>
		/// Math.Max turns the -1 "no timeout" value into 0, which a TcpClient's ReceiveTimeout also
		/// treats as no limit. A 3xx reply to USER is answered with PASS, while a 2xx reply skips
		/// PASS; either way the last reply must be 2xx.
		/// </summary>
		public void Login(int timeout, string user, string password){
			_control.ReceiveTimeout = Math.Max(timeout, 0);
			FtpResponse response = SendCommand("USER " + user);
			if(response.Code / 100 == 3){
				response = SendCommand("PASS " + password);
			}
			Expect(response, 2);
		}

		/// <summary>
		/// The data connection is opened before LIST so the passive port is ready when the server
		/// starts sending. LIST must answer 1xx. The listing is read until the server closes the
		/// data socket, and only then is the closing 2xx reply read from the control connection.
		/// </summary>
		public FtpItem[] GetDirectoryList(int timeout, string path){
			_control.ReceiveTimeout = Math.Max(timeout, 0);
			TcpClient data = OpenDataConnection(timeout);
			Expect(SendCommand("LIST " + path), 1);
			string listing = new StreamReader(data.GetStream(), Encoding.UTF8).ReadToEnd();
			data.Close();
			Expect(ReadResponse(), 2);
			List<FtpItem> items = new List<FtpItem>();
			// Lines that listLine does not fit, such as a "total" summary, are skipped, as are the
			// "." and ".." entries. For "drwxr-xr-x 2 u g 4096 Jan 1 12:00 my dir" the result is a
			// Directory named "my dir" of size 4096; any type letter other than d, including l,
			// yields a File.
			foreach(string line in listing.Split(new char[]{'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries)){
				Match m = listLine.Match(line);
				if(!m.Success || m.Groups[3].Value == "." || m.Groups[3].Value == "..")
					continue;
				FtpItemType type = m.Groups[1].Value == "d" ? FtpItemType.Directory : FtpItemType.File;
				items.Add(new FtpItem(m.Groups[3].Value, long.Parse(m.Groups[2].Value), type));
			}
			return items.ToArray();
		}

		/// <summary>
		/// Switches to binary type first so the bytes arrive unaltered, then runs PASV and STOR,
		/// which must answer 1xx. Closing the data stream marks the end of the file, and that is
		/// what lets the server send the final 2xx reply read afterwards.
		/// </summary>
		public void PutFile(int timeout, string path, byte[] data){
			_control.ReceiveTimeout = Math.Max(timeout, 0);
			Expect(SendCommand("TYPE I"), 2);
			TcpClient dataConnection = OpenDataConnection(timeout);
			Expect(SendCommand("STOR " + path), 1);
			NetworkStream stream = dataConnection.GetStream();
			stream.Write(data, 0, data.Length);
			stream.Close();
			dataConnection.Close();
			Expect(ReadResponse(), 2);
		}

		public void Dispose(){
			if(_control != null)
				_control.Close();
		}

		/// <summary>
		/// Connects asynchronously so the wait can be bounded, and WaitOne(-1) waits without limit.
		/// On timeout the unfinished client is closed and a TimeoutException is thrown; otherwise
		/// EndConnect rethrows any connect failure.
		/// </summary>
		private static TcpClient OpenSocket(int timeout, string host, int port){
			TcpClient client = new TcpClient();
			IAsyncResult connecting = client.BeginConnect(host, port, null, null);
			if(!connecting.AsyncWaitHandle.WaitOne(timeout)){
				client.Close();
				throw new TimeoutException("Przekroczono czas łączenia z " + host);
			}
			client.EndConnect(connecting);
			client.ReceiveTimeout = Math.Max(timeout, 0);
			return client;
		}

		// PASV answers "227 ... (h1,h2,h3,h4,p1,p2)": the address and port to dial.
		private TcpClient OpenDataConnection(int timeout){
			FtpResponse response = SendCommand("PASV");
			Expect(response, 2);
			// Takes the first six comma-separated numbers in the reply text; a reply without them
			// throws with that text.
			Match m = Regex.Match(response.Text, @"(\d+),(\d+),(\d+),(\d+),(\d+),(\d+)");
			if(!m.Success)
				throw new IOException(response.Text);
			string host = m.Groups[1].Value + "." + m.Groups[2].Value + "." + m.Groups[3].Value + "." + m.Groups[4].Value;
			// The port is p1 * 256 + p2, so a reply ending in ",19,137)" gives 19 * 256 + 137 =
			// 5001.
			int port = int.Parse(m.Groups[5].Value) * 256 + int.Parse(m.Groups[6].Value);
			return OpenSocket(timeout, host, port);
		}

		private FtpResponse SendCommand(string command){
			byte[] bytes = Encoding.UTF8.GetBytes(command + "\r\n");
			_control.GetStream().Write(bytes, 0, bytes.Length);
			return ReadResponse();
		}

		// A multi-line reply starts with "123-" and ends with a line that starts with "123 ".
		private FtpResponse ReadResponse(){
			string line = _reader.ReadLine();
			// A null line means the server closed the stream, and a line shorter than three
			// characters cannot hold a code.
			if(line == null || line.Length < 3)
				throw new IOException("Serwer zamknął połączenie");
			string text = line;
			// A dash at index 3 opens a multi-line reply, and lines are appended until one starts
			// with the same code followed by a space. For "220-Hello" then "220 Ready", Text holds
			// both lines and Code is 220.
			if(line.Length > 3 && line[3] == '-'){
				string end = line.Substring(0, 3) + " ";
				do{
					line = _reader.ReadLine();
					if(line == null)
						throw new IOException("Serwer zamknął połączenie");
					text += "\n" + line;
				}while(!line.StartsWith(end));
			}
			// The code comes from the last line read, and int.Parse throws a FormatException if
			// its first three characters are not digits.
			return new FtpResponse(int.Parse(line.Substring(0, 3)), text);
		}

		/// <summary>
		/// Compares the hundreds digit only: 226 / 100 = 2 passes Expect(response, 2), while 550 /
		/// 100 = 5 throws with the reply text.
		/// </summary>
		private static void Expect(FtpResponse response, int codeClass){
			if(response.Code / 100 != codeClass)
				throw new IOException(response.Text);
		}
	}
}
