/*
 * Builds one board entry from a configuration string, either a plain alias with a file path or an
 * autoselect hook, then splits the alias into a board type and a version. If the board type
 * carries an '@' suffix and a hook exists, Load decrypts the hook's package file using that suffix
 * as the key. It writes the board image into the current directory and unpacks gzipped documents
 * into the user's local data folder. Their paths, or failure text, are recorded on the hook.
 * MatchAllowList later checks part numbers against the list taken from the hook, and Show formats
 * the entry as text.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace belberia
{
	public class BoardInterfaceObject
	{
		static char[] separatorSemicolon;
		static char[] separatorComma;
		public string	nameVer;
		public string	alias;
		public string	filepath;
		public string	boardType;
		public string	kryptoMD5;
		public string	kryptoPath;
		public AutoselectHook hook;
		public System.Collections.ArrayList allowList;
		bool	enableRestriction;
		public BoardInterfaceObject()
		{
		}
		static BoardInterfaceObject()
		{
			separatorSemicolon = new char[1];
			separatorSemicolon[0] = ';';
			separatorComma = new char[1];
			separatorComma[0] = ',';
		}
		public void Load(string str)
		{
			string[]	arr;
			bool	done;

			done = false;
			hook = null;
			// Reset on each call so a reused object does not keep the previous part numbers; hook
			// is cleared before being rebuilt.
			allowList = new System.Collections.ArrayList();	
			// Only a string that begins with the marker takes this path. Replace removes every
			// occurrence of the marker, and the rest splits at the first ';' only, so the path may
			// itself contain ';'. Without any ';', arr has one element and arr[1] throws
			// IndexOutOfRangeException.
			if (str.IndexOf("AliasFile[") == 0)
			{
				str = str.Replace("AliasFile[", "");
				arr = str.Split(separatorSemicolon,2);
				this.alias = arr[0];
				this.filepath = arr[1];
				done = true;
			}
			if (!done)
			{
				// Any other string is handed to LocalMachine to build a hook, and its alias and
				// file path are copied. restrictionType is a comma list: for example, "A1,B2"
				// gives allowList entries A1 and B2.
				hook = LocalMachine.CreateAutoselectHook(str);
				this.alias = hook.alias;
				this.filepath = hook.filepath;
				if (hook.restrictionType != null)
				{
					// only autoselect hooks have allowLists!
					string[] pns = hook.restrictionType.Split(separatorComma);
					if ((pns != null) && (pns.Length != 0))
						foreach (string restrictPN in pns)
							this.allowList.Add(restrictPN);
				}
			}
			// Example: alias "Board@ab12[v3]" gives boardType "Board@ab12" and nameVer "v3". An
			// alias without '[' uses the whole alias for both, and text after a second '[' is
			// dropped.
			arr = alias.Split('[');
			if ((arr == null) || (arr.Length == 1))
			{
				nameVer = boardType = this.alias;
				this.kryptoPath = null;
			}
			else
			{
				boardType = arr[0];
				nameVer = arr[1].Replace("]", "");

				// The key is the text after the last '@', lowercased and trimmed ("ab12" above),
				// while boardType keeps the suffix. AliasFile entries have no hook, so they never
				// reach decryption.
				int pos = boardType.LastIndexOf("@");
				if ((pos != -1) && (hook != null))
				{
					this.kryptoMD5 = boardType.Substring(pos + 1).ToLower().Trim();
					this.kryptoPath = hook.kryptoPath;
					try
					{
						byte[] input =
							System.IO.File.ReadAllBytes(this.kryptoPath);

						// A null result clears filepath. Otherwise the image is written to the old
						// file name with a .bin extension, relative to the current directory, and
						// filepath points there.
						byte[] bs = GrantedProperties.PackageCrypto.deCryptInM663MemInM663Out(input, kryptoMD5);
						if (bs == null)
							this.filepath = null;
						else
						{
							string newPath = System.IO.Path.GetFileNameWithoutExtension(this.filepath) + ".bin";
							System.IO.File.WriteAllBytes(newPath, bs);
							this.filepath = newPath;
						}
						// The same input is decrypted again under four fixed names. Each result is
						// gunzipped and written to a fixed file in this folder, and the matching
						// hook field gets that path or a failure message. Loading another board
						// overwrites these files.
						string dataFolder = Application.LocalUserAppDataPath;

						byte[] onlyDatasheet = GrantedProperties.PackageCrypto.deCryptInM663MemInM663Out(input, "datasheet");
						if (onlyDatasheet == null)
						{
							this.hook.datasheet = "  File decryption failed: nulude";
						}
						else
						{
							MemoryStream rawStream = new MemoryStream(onlyDatasheet);
							var unzipper = new System.IO.Compression.GZipStream(rawStream, System.IO.Compression.CompressionMode.Decompress);

							// ReadToEnd disposes the GZipStream, which also closes rawStream.
							bs = ReadToEnd(unzipper, 10 * 1024 * 1024);
							if (bs == null)
							{
								this.hook.datasheet = "  File decryption failed: ttwedeYdUj";
							}
							else
							{
								string filePath = dataFolder + "\\datasheet.pdf";
								this.hook.datasheet = filePath;
								File.WriteAllBytes(filePath, bs);
							}

						}
						byte[] onlySET = GrantedProperties.PackageCrypto.deCryptInM663MemInM663Out(input, "imagedoc");
						if (onlySET == null)
						{
							this.hook.imagedoc = "  File decryption failed: nulude";
						}
						else
						{
							MemoryStream rawStream = new MemoryStream(onlySET);
							var unzipper = new System.IO.Compression.GZipStream(rawStream, System.IO.Compression.CompressionMode.Decompress);

							bs = ReadToEnd(unzipper, 10240 * 1024);
							if (bs == null)
							{
								this.hook.imagedoc = "  File decryption failed: rr2dtfo3pi2ns";
							}
							else
							{
								string filePath = dataFolder + "\\doc.pdf";
								this.hook.imagedoc = filePath;
								File.WriteAllBytes(filePath, bs);
							}
						}

						byte[] onlyGsm = GrantedProperties.PackageCrypto.deCryptInM663MemInM663Out(input, "patchxml");
						if (onlyGsm == null)
						{
							this.hook.gsm = "  File decryption failed: nulude";
						}
						else
						{
							MemoryStream rawStream = new MemoryStream(onlyGsm);
							var unzipper = new System.IO.Compression.GZipStream(rawStream, System.IO.Compression.CompressionMode.Decompress);

							bs = ReadToEnd(unzipper, 10240 * 1024);
							if (bs == null)
							{
								this.hook.gsm = "  File decryption failed: rr2dtfo3pi2ns";
							}
							else
							{
								string filePath = dataFolder + "\\dmsmart.env.xml";
								this.hook.gsm = filePath;
								File.WriteAllBytes(filePath, bs);
							}
						}

						byte[] onlyMipi = GrantedProperties.PackageCrypto.deCryptInM663MemInM663Out(input, "dmsmart.env.mipi.xml");
						if (onlyMipi == null)
						{
							this.hook.mipi = "  File decryption failed: nulude";
						}
						else
						{
							MemoryStream rawStream = new MemoryStream(onlyMipi);
							var unzipper = new System.IO.Compression.GZipStream(rawStream, System.IO.Compression.CompressionMode.Decompress);

							bs = ReadToEnd(unzipper, 10240 * 1024);
							if (bs == null)
							{
								this.hook.mipi = "  File decryption failed: rr2dtfo3pi2ns";
							}
							else
							{
								string filePath = dataFolder + "\\dmsmart.env.mipi.xml";
								this.hook.mipi = filePath;
								File.WriteAllBytes(filePath, bs);
							}
						}

					}
					catch (Exception exc)
					{
						// Any exception above, such as a missing package file or damaged gzip
						// data, clears filepath. It fills only the hook fields that are still
						// null, so documents already unpacked keep their paths.
						this.filepath = null;
						if (this.hook.datasheet == null)
						{
							this.hook.datasheet = " File decryption failed: weerwssdOfwj " + exc.ToString();
						}
						if (this.hook.imagedoc == null)
						{
							this.hook.imagedoc = " File decryption failed: weerwssdOfwj " + exc.ToString();
						}
						if (this.hook.gsm == null)
						{
							this.hook.gsm = " File decryption failed: ohtrth9ctyjr " + exc.ToString();
						}
						if (this.hook.mipi == null)
						{
							this.hook.mipi = " File decryption failed: ohtrth9ctyjr " + exc.ToString();
						}
					}
				}
				else
					this.kryptoPath = null;
			}
		}

		/// <summary>
		/// Reads all the content of a stream (in its current position) into a byte
		/// array. The length of the resulting array is determined by how much data
		/// is read - it does <b>not</b> need to be the length of the stream.
		/// </summary>
		/// <param name="stream">The stream to read all the data from</param>
		/// <param name="maxExpectedLength">The maximum number of bytes expected
		/// in the data</param>
		byte[] ReadToEnd(System.IO.Stream stream,  int maxExpectedLength)
		{
			// Reads in chunks of up to maxExpectedLength bytes until Read returns 0, so longer
			// data is still read completely and the limit only sizes the buffer. The stream is
			// disposed before returning.
			System.IO.MemoryStream baos = new System.IO.MemoryStream();
			byte[] buffer = new byte[maxExpectedLength];
			int bytesRead = 0;
			int bytesTotal = 0;
			while ((bytesRead = stream.Read(buffer, 0, maxExpectedLength)) > 0)
			{
				baos.Write(buffer, 0, bytesRead);
				bytesTotal += bytesRead;
			}
			byte[] actual = baos.ToArray();
			stream.Dispose();
			return actual;
		}

		/// <summary>
		/// Passes when restriction is off or the list is empty. Otherwise it returns true once some
		/// allowed entry occurs as a substring in every element of arrPN. Example: allowList {"X7"}
		/// matches arrPN {"X7-1","AX7"} but not {"X7-1","B2"}. An empty arrPN never matches a
		/// non-empty list.
		/// </summary>
		public bool MatchAllowList(string[] arrPN)
		{
			int cnt;

			if (!enableRestriction)
				return (true);
				
			if ((this.allowList == null) || 
				(this.allowList.Count == 0))
				return(true);

			foreach (string PN in allowList)
			{
				cnt = 0;
				foreach (string item in arrPN)
				{
					if (item.IndexOf(PN) != -1)
					{
						cnt++;
						if (cnt == arrPN.Length)
							return(true);
						continue;
					}
				}
			}
			return(false);
		}
		
		/// <summary>
		/// Parts are joined with ", ", so a null alias leaves the text starting with a separator. A
		/// set hook adds only the fixed text hook=empty.
		/// </summary>
		public string Show()
		{
			string	str;
			
			str = "";
			if (this.alias != null)
				str = "a=" + this.alias;
			if (this.filepath != null)
				str = str + ", f=" + this.filepath;
			if (this.boardType != null)
				str = str + ", bt=" + this.boardType;
			if (this.hook != null)
				str = str + ", hook=empty";
			if (this.allowList != null)
				str = str + ", allow=### " + allowList.Count + " ###";
					
			return (str);
		}
	}
}
