using System;
using System.IO;
using System.Text;

namespace TorvoTro
{
	/// <summary>
	/// PatientFileHandling is a class that allows access to data stored in a file.
	/// 
	/// The data is retrieved/stored in intervals of 512blocks.
	/// Each data block is extended to allow for checksum checking. This was to be able to
	/// easily identify corrupt or incomplete records.
	/// </summary>
	public class PatientFileHandling 
	{
		private const long classId = 29L;
		/// <summary>
		/// Length, in 512-byte records, of one normal read.
		/// </summary>
		public const int NORMAL_DATA_PACKET = 1;
		/// <summary>
		/// Offset of the most significant byte of a record's 24-bit sequence number.
		/// </summary>
		public const int PATIENT_DATA_DSN_MSB = 15;
		private string _lastError;
		private StreamReader _reader;

		/// <summary>
		/// These static locks are shared by every instance, so one file kind is serialized while
		/// the others do not block it.
		/// </summary>
		private static object syncObj = new Object();
		private static object dongleSyncObj = new Object();
		private static object lsiSyncObj = new Object();
		private static object manualSyncObj = new Object();

		public PatientFileHandling()
		{
			_lastError = "";
		}

		/// <summary>
		/// ReadPatientData reads data from the file and returns a byte array.
		/// </summary>
		/// <param name="file">The file to access</param>
		/// <param name="dsn">The position of the data to read</param>
		/// <param name="dsnLength">The length of the data in multiples of 512</param>
		/// <returns>A byte array of the data</returns>
		public byte[] ReadPatientData(Stream file, int dsn, int dsnLength) 
		{
			byte[] data = null;

			lock (syncObj) 
			{
				
				// Lengths outside 1..20 blocks (at most 10240 bytes) or a null stream return null;
				// after this, even a failed read returns the allocated buffer.
				if ( (dsnLength <= 0 || dsnLength > 20) ||
					file == null) 
					return data;

				data = new byte[512 * dsnLength];
				try 
				{
					// A negative dsn selects the last whole 512-byte block; a 2000-byte file gives
					// 2000/512 - 1 = 2, and an empty file clamps to 0.
					if(dsn <= -1)
					{
						dsn = (int)(file.Length / 512) - 1;
						if(dsn < 0)
						{
							//this shouldn't happen, but just in case
							dsn = 0;
						}
					}
					file.Seek(dsn*512, SeekOrigin.Begin);
					file.Read(data,0, dsnLength*512 );
				} 
				catch(Exception ex) 
				{
					Console.Error.WriteLine("Error with 17");
					_lastError = string.Format("Reading Patient: {0}",ex.ToString() );
				}				
			}
			return data;
		}
		
		/// <summary>
		/// CheckForErrors will check a byte array for errors.
		/// </summary>
		/// <param name="data">The data to be checked</param>
		/// <returns>
		///		0 Bad
		///		1 Good
		///		2 Blank
		/// </returns>
		public int CheckForErrors(byte[] data)
		{
			int checkSum =0;
			if(data == null || data.Length < 512) return 0;

			// Five leading '?' bytes mark a blank block and return 2 before any checksum test.
			if(data[0] == '?' &&
				data[1] == '?' &&
				data[2] == '?' &&
				data[3] == '?' &&
				data[4] == '?') 
				return 2;

			for (int i=0;i<511;i++) 
				checkSum+=data[i];

			if(checkSum == 0) return 0;

			// The last byte must equal the sum of bytes 0..510 mod 256; a sum of 1000 needs 232.
			// An all-zero block was already reported bad.
			if(checkSum % 256 == data[511])
				return 1;
			else
				return 0;
		}
		
		public static int CheckForErrorsStatic(byte[] data)
		{
			int checkSum =0;
			if(data == null || data.Length < 512) return 0;

			if(data[0] == '?' &&
				data[1] == '?' &&
				data[2] == '?' &&
				data[3] == '?' &&
				data[4] == '?') 
				return 2;

			for (int i=0;i<511;i++) 
				checkSum+=data[i];

			if(checkSum == 0) return 0;

			if(checkSum % 256 == data[511])
				return 1;
			else
				return 0;
		}
		/// <summary>
		/// CheckForErrors will check a byte array for errors.
		/// </summary>
		/// <param name="data">The data to be checked</param>
		/// <returns>
		///		0 Bad
		///		1 Good
		///		2 Blank
		/// </returns>
		public static int CheckForErrors(byte[] data, int position)
		{
			int checkSum =0;
			if(data == null || data.Length < 512) return 0;

			// Only the total length is guarded, so callers must keep position + 512 within data.
			if(data[position] == '?' &&
				data[position+1] == '?' &&
				data[position+2] == '?' &&
				data[position+3] == '?' &&
				data[position+4] == '?') 
				return 2;

			for (int i=position;i<position+511;i++) 
				checkSum+=data[i];

			if(checkSum == 0) return 0;

			if(checkSum % 256 == data[position+511])
				return 1;
			else
				return 0;
		}
		
		public static int CheckDongleForErrors(byte[] data)
		{
			int checkSum =0;
			if(data == null || data.Length < 32) return 0;

			if(data[0] == '?' &&
				data[1] == '?' &&
				data[2] == '?' &&
				data[3] == '?' &&
				data[4] == '?') 
				return 2;
			// Dongle blocks are 32 bytes, must start with 0xF7, and carry the sum of bytes 0..30
			// mod 256 in byte 31.
			if(data[0] != 0xF7) 	
				return 0;
			for (int i=0;i<31;i++) 
				checkSum+=data[i];

			if(checkSum == 0) return 0;

			if(checkSum % 256 == data[31])
				return 1;
			else
				return 0;
		}
		/// <summary>
		/// CheckDongleForErrors will check a byte array for errors.
		/// </summary>
		/// <param name="data">The data to be checked</param>
		/// <returns>
		///		0 Bad
		///		1 Good
		///		2 Blank
		/// </returns>
		public static int CheckDongleForErrors(byte[] data, int offset)
		{
			int checkSum =0;
			if(data == null || data.Length < 32+offset) return 0;

			if(data[offset] == '?' &&
				data[1+offset] == '?' &&
				data[2+offset] == '?' &&
				data[3+offset] == '?' &&
				data[4+offset] == '?') 
				return 2;
			if(data[offset] != 0xF7) 	
				return 0;
			for (int i=0;i<31;i++) 
				checkSum+=data[i+offset];

			if(checkSum == 0) return 0;

			if(checkSum % 256 == data[31+offset])
				return 1;
			else
				return 0;
		}
		
		/// <summary>
		/// WritePatientData will write a byte array to the file.
		/// </summary>
		/// <param name="data">The data of 512 bytes length</param>
		/// <param name="dsn">The position of the data to write</param>
		/// <returns>True - Success</returns>
		public bool WritePatientData(Stream data_file_handle, byte[] data, int dsn) 
		{
			bool ret = false;
			
			lock(syncObj) 
			{
				int l1= data[15];
				int l2= data[16];
				int l3= data[17];
				
				try 
				{
					// The byte sum wraps mod 256, matching CheckForErrors. It overwrites the
					// caller's last element, so data must be 512 bytes for it to land at index
					// 511.
					byte checkSum = 0;
					for(int j = 0; j<(data.Length-1);j++)
					{
						checkSum += data[j];
					}	
					
					data[data.Length-1] = checkSum;

					data_file_handle.Position = dsn*512;
					data_file_handle.Write(data,0,512);
					ret = true;
				} 
				catch(Exception ex) 
				{
					Console.Error.WriteLine("Error with 18");
					_lastError = string.Format("File Writing Error: {0}",ex.ToString() );
				}
			}
			return ret;
		}
		
		public byte[] ReadDongleData(Stream file, int dsn, int dsnLength) 
		{
			byte[] data = null;

			lock (dongleSyncObj) 
			{
				if ( (dsnLength <= 0 || dsnLength > 20)) 
					return data;
				data = new byte[32 * dsnLength];
				try 
				{
					// Unlike ReadPatientData, a negative dsn returns the zeroed buffer unread.
					if(dsn < 0)
						return data;
					file.Seek(dsn*32, SeekOrigin.Begin);
					file.Read(data,0, dsnLength*32 );
				} 
				catch(Exception ex) 
				{
					Console.Error.WriteLine("Error with 17");
					_lastError = string.Format("Reading Patient: {0}",ex.ToString() );
				}				
			}
			return data;
		}
		
		public void WriteDongleData(Stream data_file_handle, byte[] data, int dsn) 
		{	
			lock(dongleSyncObj) 
			{
				try 
				{
					data_file_handle.Position = dsn*32;
					data_file_handle.Write(data,0,32);
				} 
				catch(Exception ex) 
				{
					Console.Error.WriteLine("Error with 19");
					_lastError = string.Format("File Writing Error: {0}",ex.ToString() );
				}
			}
		}
		
		public void ReadLsiRecords(Stream lsi_file_stream, ref Lsi[] lsi_array, int maxDsn)
		{
			string line;
			string[] fields;
			int counter = 0;
			
			lock(lsiSyncObj) 
			{
				_reader = new StreamReader(lsi_file_stream);
				lsi_file_stream.Seek(0,SeekOrigin.Begin);
			
				// Reads at most 10 lines, so lsi_array needs 10 entries. A line that fails to
				// parse is skipped and not counted.
				while(!_reader.EndOfStream && counter < 10)
				{
					try
					{
						line = _reader.ReadLine();
						fields = line.Split('\t');
						
						// Lines are written as DSN then LSIID, so field 1 is passed before field
						// 0.
						lsi_array[counter].SetLsi(int.Parse(fields[1]), int.Parse(fields[0]), maxDsn);
						counter++;
					}
					catch
					{
						Console.Error.WriteLine("Error with 15");
					}
				}
			}
		}
		
		
		
		public int WriteLsiRecords(Stream lsi_file_stream, Lsi lsi)
		{	
			System.Text.ASCIIEncoding asciiEncoding = null;
			string strVitals;
			
			lock(lsiSyncObj) 
			{
				try 
				{
					strVitals = string.Format("{0}\t{1}\n",lsi.DSN, lsi.LSIID);
					asciiEncoding = new System.Text.ASCIIEncoding();
					
					// Appends one DSN/LSIID line; returns 1 on success and 0 on any failure.
					lsi_file_stream.Seek(0,SeekOrigin.End);
	
					lsi_file_stream.Write(asciiEncoding.GetBytes(strVitals),0,asciiEncoding.GetByteCount(strVitals) );
				} 
				catch
				{
					Console.Error.WriteLine("Error with 16");
				
					return 0;
				}
				return 1;
			}
		}
		
		public void _ReadManualRecords(Stream manual_file_stream, Patient patient) 
		{

		}
		
		public int WriteManualRecords(Stream manual_file_stream, ManualVital vital)
		{
			int kind = vital.VITALID;//vital is the vital kind
			string strVitals = "";
			string strRead = "";
			int duplicateDsn = 0;
			int ret = 0;
			
			System.IO.StreamReader reader;
			
			lock(manualSyncObj) 
			{
				switch(kind) 
				{
					//GCS (COMA)
					case 1:
					try 
					{
						// The whole file is reread from the start. Only 6-field GCS lines are
						// compared, and one unparsable line sends every GCS entry to the catch,
						// returning 0 unwritten.
						manual_file_stream.Position = 0;
						
						reader = new System.IO.StreamReader(manual_file_stream);
						strRead = reader.ReadToEnd();
						
						foreach(string line in strRead.Split('\n'))
						{
							string[] fields = line.Split('\t');
							if(fields.Length == 6)
							{
								int dsn = int.Parse(fields[0]);
								int vitalId =int.Parse(fields[1]);
							
								if(vitalId == 1 && dsn == vital.DSN) duplicateDsn = 1;
							}
						}
						
						if(duplicateDsn == 0)
						{
							strVitals = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\n",vital.DSN,vital.VITALID, vital.GCS,vital.GCS_E,vital.GCS_V,vital.GCS_M);
							System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
					
							// The reader leaves the position unreliable, so seek to the end before
							// appending.
							manual_file_stream.Seek(0,SeekOrigin.End);
							
							manual_file_stream.Write(asciiEncoding.GetBytes(strVitals),0,asciiEncoding.GetByteCount(strVitals) );
							ret = 1;
						}
						else
						{
							ret = 0; //Duplicate entries are not allowed
						}
						
					} 
					catch
					{
						Console.Error.WriteLine("Error with 16");
						
						ret =  0;
					}			
							
					break;
					
					//Radial PathFinder (Non GCS)
					case 2:
							try 
							{
								// Radial entries are appended with no duplicate check.
								strVitals = string.Format("{0}\t{1}\t{2}\n",vital.DSN, vital.VITALID, vital.RADIAL);
								System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
						
								manual_file_stream.Seek(0,SeekOrigin.End);
								
								manual_file_stream.Write(asciiEncoding.GetBytes(strVitals),0,asciiEncoding.GetByteCount(strVitals) );
								ret = 1;
								
							} 	
							catch
							{
								Console.Error.WriteLine("Error with 16");
								
							
								return 0;
							}
						break;
					// Any other VITALID writes nothing and returns 0.
					default:
						return 0;
				}
			}
			return ret;
		}
	}
}
