/*
 * Models connected devices and grades their readings. Command holds one outgoing 20-byte packet
 * with a retry count, and Dongle owns two such slots plus a data file and the latest readings.
 * AlarmHandler reads alarm ranges from XML into lists keyed by type string and grades patient
 * values from 1 to 3, with 3 for the red limits. QrsFilter passes each integer sample through a
 * fixed low-pass, high-pass, derivative, absolute value and moving-window chain, keeping its
 * history between calls. LsiVars reduces windows of samples to first, minimum, mean and slope
 * values, and ManualVital stores hand-entered GCS or radial entries ordered by sequence number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
namespace TorvoTro
{
	/// <summary>
	/// One slot for an outgoing command. SetCommandBuffer queues it, it is resent while AddRetry
	/// returns 1, and RemoveCommand frees it when a reply of the same type arrives with a sequence
	/// number at or after the one stored at queue time, or once the retries run out.
	/// </summary>
	public class Command
	{
		private const long classId = 7L;
		/// <summary>
		/// Starts as 20 zero bytes, so GetCommandType returns 0 until a buffer is set; byte 1 holds
		/// the command type that replies are matched on.
		/// </summary>
		private byte[] _commandBuffer;
		/// <summary>
		/// The Dongle.data_sequence_number in effect at queue time; RemoveCommand only accepts
		/// replies whose dsn is not lower.
		/// </summary>
		private int _queuedDsn;
		public int _retries;
		/// <summary>
		/// Set by AddRetry when the retries are exhausted, which lets RemoveCommand clear the slot
		/// without a matching reply.
		/// </summary>
		private bool _failure;
		private bool _queued;

		public Command()
		{
			this._commandBuffer = new byte[20];
			this._retries = 0;
			this._queued = false;
			this._failure = false;
		}

		/// <summary>
		/// Copies the caller's bytes, so later changes to that array do not reach the queued
		/// command; the internal array is reallocated only when the length differs. It overwrites
		/// any command already queued, so callers check CanAddCommand first, as Dongle.AddCommand
		/// does.
		/// </summary>
		public void SetCommandBuffer(byte[] buffer, int dsn)
		{
			if (this._commandBuffer == null || this._commandBuffer.Length != buffer.Length)
			{
				this._commandBuffer = new byte[buffer.Length];
			}
			buffer.CopyTo(this._commandBuffer, 0);
			this._queuedDsn = dsn;
			this._retries = 0;
			this._queued = true;
			this._failure = false;
		}
		/// <summary>
		/// Counts one resend and returns 1, or returns 0 and frees the slot once the count has
		/// passed 5. From a fresh queue the first six calls return 1 (count 1 to 6); the seventh
		/// sees 6 &gt; 5, sets the failure flag and calls RemoveCommand, which then clears queued,
		/// failure and the count.
		/// </summary>
		public int AddRetry()
		{
			if (this._retries > 5)
			{
				this._failure = true;
				this.RemoveCommand(this._commandBuffer[1], this._queuedDsn);
				return 0;
			}
			this._retries++;
			return 1;
		}
		/// <summary>
		/// Validates a received packet: it must be 20 bytes and byte 18 must equal the sum of bytes
		/// 0 to 17 modulo 256; byte 19 is not checked. For example, bytes 0 to 17 summing to 300
		/// need 44 in byte 18.
		/// </summary>
		public bool CheckCommandBuffer(byte[] buffer)
		{
			if (buffer.Length != 20)
			{
				return false;
			}
			var num = 0;
            for (var i = 0; i < 18; i++)
            {
                num += buffer[i];
            }
            if (buffer[18] == (byte)(num % 256))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Does nothing when no command is queued and no failure is pending. Otherwise the slot is
		/// freed either on failure or when the reply type equals byte 1 of the stored command and
		/// the reply dsn is at least the queued one; a reply of another type or an older dsn leaves
		/// it queued.
		/// </summary>
		public void RemoveCommand(byte receivedCommand, int dsn)
		{
			if (!this._queued && !this._failure)
			{
				return;
			}
			if ((receivedCommand == this._commandBuffer[1] && dsn >= this._queuedDsn) || this._failure)
			{
				this._retries = 0;
				this._queued = false;
				this._failure = false;
			}
		}

		public bool CanAddCommand()
		{
			return !this._queued;
		}
		/// <summary>
		/// Returns byte 1 of the last buffer even after the slot is freed, because only
		/// COMMAND_BUFFER checks the queued flag; a buffer that is not 20 bytes gives 255.
		/// </summary>
		public byte GetCommandType()
		{
			if (this._commandBuffer != null && this._commandBuffer.Length == 20)
			{
				return this._commandBuffer[1];
			}
			return 255;
		}
		/// <summary>
		/// Null while the slot is free, so callers can test it before sending; when queued it
		/// returns the stored array itself, so writing to it alters the queued command.
		/// </summary>
		public byte[] COMMAND_BUFFER
		{
			get
			{
				if (this._queued)
				{
					return this._commandBuffer;
				}
				return null;
			}
		}
	}
	/// <summary>
	/// Holds alarm limits in alarmTable, keyed by alarm type string with a List of AlarmItem per
	/// type, and reads and edits the XML files that supply them. The XML is read as a root whose
	/// children are alarms, each with the type text as first child and a list of ranges as second
	/// child, and each range with code, logic and value children in that order.
	/// </summary>
	public class AlarmHandler
	{
		private const long classId = 2L;
		/// <summary>
		/// Relative paths, so they resolve against the current working directory; ModifyXmlConfig
		/// and LoadAlarmsFromDefaults use the same literals directly.
		/// </summary>
		public const string USER_DEFAULT_PATH = "bin//alarm_user.xml";
		public const string FACTORY_DEFAULT_PATH = "bin//alarm_defaults.xml";
		/// <summary>
		/// Exposed through DEFAULT_ALARMS, so callers can pass it to LoadAlarmsFromXml to fill it;
		/// CheckAlarm, ReplaceAlarmValue and GetAlarmsById read it.
		/// </summary>
		private Hashtable alarmTable = new Hashtable();
		public AlarmHandler()
		{
		}

		public void CreateXmlConfig()
		{
		}
		/// <summary>
		/// Only prints every range of the file to the console and keeps nothing. A missing file
		/// gives a message instead of an exception, while malformed XML or an alarm or range
		/// lacking the expected children ends in an exception.
		/// </summary>
		public void ReadXmlConfig(string path)
		{
			XmlDocument xmlDocument = new XmlDocument();
			if (File.Exists(path))
			{
				xmlDocument.Load(path);
				XmlNode documentElement = xmlDocument.DocumentElement;
				XmlNodeList childNodes = documentElement.ChildNodes;
				for (int i = 0; i < childNodes.Count; i++)
				{
					XmlNodeList childNodes2 = childNodes[i].ChildNodes;
					string innerText = childNodes2[0].InnerText;
					XmlNodeList childNodes3 = childNodes2[1].ChildNodes;
					for (int j = 0; j < childNodes3.Count; j++)
					{
						string innerText2 = childNodes3[j].ChildNodes[0].InnerText;
						string innerText3 = childNodes3[j].ChildNodes[1].InnerText;
						string innerText4 = childNodes3[j].ChildNodes[2].InnerText;
						Console.WriteLine("Type: {0}, Code: {1}, logic: {2}, value: {3}", innerText, innerText2, innerText3, innerText4);
					}
				}
			}
			else
			{
				Console.WriteLine("The file {0} could not be located", path);
			}
			Console.WriteLine();
		}
		/// <summary>
		/// Always edits the user file: finds the alarm by type, then the first range with matching
		/// code and logic text, and replaces its value text. The file is saved whenever the type is
		/// found, even if no range matched; a missing file means nothing happens. alarmTable is not
		/// touched here, so ReplaceAlarmValue is needed to change the in-memory limit.
		/// </summary>
		public void ModifyXmlConfig(string alarmType, string alarmCode, string alarmLogic, string newAlarmValue)
		{
			XmlDocument xmlDocument = new XmlDocument();
			if (File.Exists("bin//alarm_user.xml"))
			{
				xmlDocument.Load("bin//alarm_user.xml");
				XmlNode documentElement = xmlDocument.DocumentElement;
				XmlNodeList childNodes = documentElement.ChildNodes;
				int alarmByType = this.GetAlarmByType(childNodes, alarmType);
				if (alarmByType >= 0)
				{
					XmlNodeList childNodes2 = childNodes[alarmByType].ChildNodes;
					string innerText = childNodes2[0].InnerText;
					XmlNodeList childNodes3 = childNodes2[1].ChildNodes;
					int rangeByVals = this.GetRangeByVals(childNodes3, alarmCode, alarmLogic);
					if (rangeByVals >= 0)
					{
						string innerText2 = childNodes3[rangeByVals].ChildNodes[0].InnerText;
						string innerText3 = childNodes3[rangeByVals].ChildNodes[1].InnerText;
						string innerText4 = childNodes3[rangeByVals].ChildNodes[2].InnerText;
						Console.WriteLine("Type: {0}, Code: {1}, logic: {2}, value: {3}", new object[]
						{
							innerText,
							innerText2,
							innerText3,
							innerText4
						});
						childNodes3[rangeByVals].ChildNodes[2].InnerText = newAlarmValue;
						Console.WriteLine("Type: {0}, Code: {1}, logic: {2}, value: {3}", new object[]
						{
							innerText,
							innerText2,
							innerText3,
							innerText4
						});
					}
					xmlDocument.Save("bin//alarm_user.xml");
				}
			}
			Console.WriteLine();
		}
		/// <summary>
		/// Converts the item's id, color code and logic mode to their XML strings with the
		/// AlarmItem helpers and writes its limit into the user file through ModifyXmlConfig.
		/// </summary>
		public void SaveXmlDefaults(AlarmItem alarm)
		{
			this.ModifyXmlConfig(AlarmItem.ValToTypeString(alarm._id), AlarmItem.ValToCodeStr(alarm._colorCode), AlarmItem.ValToLogicStr(alarm._logicMode), alarm._limit.ToString());
		}
		/// <summary>
		/// Changes only the in-memory table: the first item of the type whose color code and logic
		/// both match gets the new limit and 1 is returned; 0 means the type or the pair was not
		/// found.
		/// </summary>
		public int ReplaceAlarmValue(string alarmType, int alarmCode, int alarmLogic, int replaceLimit)
		{
			if (this.alarmTable.ContainsKey(alarmType))
			{
				List<AlarmItem> list = (List<AlarmItem>)this.alarmTable[alarmType];
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i]._colorCode == alarmCode && list[i]._logicMode == alarmLogic)
					{
						list[i]._limit = replaceLimit;
						return 1;
					}
				}
			}
			return 0;
		}
		/// <summary>
		/// Returns null for a missing file, which LoadAlarmsFromXml turns into a
		/// FileNotFoundException.
		/// </summary>
		private XmlDocument OpenXmlConfig(string path)
		{
			XmlDocument xmlDocument = new XmlDocument();
			if (File.Exists(path))
			{
				xmlDocument.Load(path);
				return xmlDocument;
			}
			return null;
		}

		/// <summary>
		/// Index of the first alarm whose first child text equals the type by exact, case-sensitive
		/// comparison, or -1.
		/// </summary>
		public int GetAlarmByType(XmlNodeList lstAlarms, string type)
		{
			for (int i = 0; i < lstAlarms.Count; i++)
			{
				if (lstAlarms[i].FirstChild.InnerText == type)
				{
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Index of the first range whose code and logic texts both equal the inputs by ordinal
		/// comparison, or -1; the value text plays no part in the match.
		/// </summary>
		public int GetRangeByVals(XmlNodeList lstRanges, string inCode, string inLogic)
		{
			for (int i = 0; i < lstRanges.Count; i++)
			{
				string innerText = lstRanges[i].ChildNodes[0].InnerText;
				string innerText2 = lstRanges[i].ChildNodes[1].InnerText;
				string innerText3 = lstRanges[i].ChildNodes[2].InnerText;
                if (!string.Equals(innerText, inCode) || !string.Equals(innerText2, inLogic))
				{
					continue;
				}
				return i;
			}
			return -1;
		}
		/// <summary>
		/// Refreshes the lists in alarms for the requested types from the file at path. A type
		/// absent from the file is skipped, and a type with no ranges also leaves any existing list
		/// untouched and adds no key, because the list is cleared or created only when ranges
		/// exist. A limit that is not an integer makes int.Parse throw partway through, leaving
		/// earlier types already reloaded and the current list partly filled.
		/// </summary>
		public void LoadAlarmsFromXml(string[] types, Hashtable alarms, string path)
		{
            
			XmlDocument xmlDocument;
			XmlNodeList childNodes2;
			XmlNodeList childNodes3;
			if ((xmlDocument = this.OpenXmlConfig(path)) == null)
			{
				throw new FileNotFoundException();
			}
			XmlNode documentElement = xmlDocument.DocumentElement;
			XmlNodeList childNodes = documentElement.ChildNodes;
			for (int i = 0; i < types.Length; i++)
			{
				int alarmByType = this.GetAlarmByType(childNodes, types[i]);
				if (alarmByType < 0)
				{
					continue;
				}
				childNodes2 = childNodes[alarmByType].ChildNodes;
				// The alarm id for the new items comes from the type text in the file, through
				// AlarmItem.TypeToVal.
				int val = AlarmItem.TypeToVal(childNodes2[0].InnerText);
				childNodes3 = childNodes2[1].ChildNodes;
				if (childNodes3.Count > 0)
				{
					if (alarms.ContainsKey(types[i]))
					{
						((List<AlarmItem>)alarms[types[i]]).Clear();
					}
					else
					{
						alarms.Add(types[i], new List<AlarmItem>());
					}
				}
				for (int j = 0; j < childNodes3.Count; j++)
				{
					int val2 = AlarmItem.CodeToVal(childNodes3[j].ChildNodes[0].InnerText);
					int val3 = AlarmItem.LogicToVal(childNodes3[j].ChildNodes[1].InnerText);
					int limit = int.Parse(childNodes3[j].ChildNodes[2].InnerText);
					((List<AlarmItem>)alarms[types[i]]).Add(new AlarmItem(val, val2, val3, limit));
				}
			}
		}
		/// <summary>
		/// Loads one type from the factory defaults file into a throwaway table and returns its
		/// list. The result is null when the file has no ranges for that type, since the Hashtable
		/// indexer returns null for a missing key; a missing file throws.
		/// </summary>
		public List<AlarmItem> LoadAlarmsFromDefaults(int alarmType)
		{
			Hashtable hashtable = new Hashtable();
			this.LoadAlarmsFromXml(new string[]
			{
				AlarmItem.ValToTypeString(alarmType)
			}, hashtable, "bin//alarm_defaults.xml");
			return (List<AlarmItem>)hashtable[AlarmItem.ValToTypeString(alarmType)];
		}
		/// <summary>
		/// Grades each of the four patient readings as 1, 2 or 3 against the patient's own limits,
		/// and a reading of exactly -1.0 is graded 2. Red limits are tested before yellow ones and
		/// every comparison includes the limit, so a value past both gets 3: with hr_high_red 140
		/// and hr_high_yellow 120, an HR_VAL of 130 gives 2 and 140 gives 3. SPO2_VAL is checked
		/// only against low limits.
		/// </summary>
		public void AlarmFromRallenor(Patient tempPatient, out int severityHr, out int severitySpo2, out int severitySbp, out int severityDbp)
		{
			if (tempPatient.SPO2_VAL == -1.0)
			{
				severitySpo2 = 2;
			}
			else if (tempPatient.SPO2_VAL <= (double)tempPatient.spo2_red)
			{
				severitySpo2 = 3;
			}
			else if (tempPatient.SPO2_VAL <= (double)tempPatient.spo2_yellow)
			{
				severitySpo2 = 2;
			}
			else
			{
				severitySpo2 = 1;
			}
			if (tempPatient.HR_VAL == -1.0)
			{
				severityHr = 2;
			}
			else if (tempPatient.HR_VAL >= (double)tempPatient.hr_high_red || tempPatient.HR_VAL <= (double)tempPatient.hr_low_red)
			{
				severityHr = 3;
			}
			else if (tempPatient.HR_VAL >= (double)tempPatient.hr_high_yellow || tempPatient.HR_VAL <= (double)tempPatient.hr_low_yellow)
			{
				severityHr = 2;
			}
			else
			{
				severityHr = 1;
			}
			if (tempPatient.SYS_VAL == -1.0)
			{
				severitySbp = 2;
			}
			else if (tempPatient.SYS_VAL >= (double)tempPatient.sbp_high_red || tempPatient.SYS_VAL <= (double)tempPatient.sbp_low_red)
			{
				severitySbp = 3;
			}
			else if (tempPatient.SYS_VAL >= (double)tempPatient.sbp_high_yellow || tempPatient.SYS_VAL <= (double)tempPatient.sbp_low_yellow)
			{
				severitySbp = 2;
			}
			else
			{
				severitySbp = 1;
			}
			if (tempPatient.DIA_VAL == -1.0)
			{
				severityDbp = 2;
				return;
			}
			if (tempPatient.DIA_VAL >= (double)tempPatient.dbp_high_red || tempPatient.DIA_VAL <= (double)tempPatient.dbp_low_red)
			{
				severityDbp = 3;
				return;
			}
			if (tempPatient.DIA_VAL >= (double)tempPatient.dbp_high_yellow || tempPatient.DIA_VAL <= (double)tempPatient.dbp_low_yellow)
			{
				severityDbp = 2;
				return;
			}
			severityDbp = 1;
		}
	    /// <summary>
	    /// Returns the worst grade among the type's items, starting from 1, so an empty list gives
	    /// 1 and a type missing from the table gives 2. Results are combined with Math.Max, so one
	    /// item returning 3 outweighs any number of lower ones.
	    /// </summary>
	    public int CheckAlarm(int id, double value)
		{
			int num = 1;
		    var types = AlarmItem.ValToTypeString(id);
		    if (this.alarmTable.ContainsKey(types))
		    {
		        foreach (var alarmItem in (List<AlarmItem>) this.alarmTable[types])
		        {
		            int b = alarmItem.TestLogic(id, value);
		            num = Math.Max(num, b);
		        }
		    }
		    else
			{
				num = 2;
			}
			return num;
		}
		/// <summary>
		/// Hashtable.Contains tests keys; the result is a new array copied from the list, or null
		/// for an unknown id, so callers must check for null.
		/// </summary>
		public AlarmItem[] GetAlarmsById(string id)
		{
			if (this.alarmTable.Contains(id))
			{
				return ((List<AlarmItem>)this.alarmTable[id]).ToArray<AlarmItem>();
			}
			return null;
		}
		public Hashtable DEFAULT_ALARMS
		{
			get
			{
				return this.alarmTable;
			}
		}
	}
	/// <summary>
	/// Each instance keeps the history of one signal, so separate streams need separate instances.
	/// Samples must be fed one at a time in order; calling a stage method directly also advances
	/// its state. All arithmetic is integer and each division truncates toward zero.
	/// </summary>
	public class QrsFilter
	{
		/// <summary>
		/// Last 12 inputs of the low-pass stage; lp_ptr points at the oldest, which is read before
		/// being overwritten.
		/// </summary>
		private int[] lp_data = new int[12];

		/// <summary>
		/// y1 and y2 hold the previous two low-pass outputs before the division by 36.
		/// </summary>
		private int y1;

		private int y2;

		private int lp_ptr;

		/// <summary>
		/// Last 29 inputs of the high-pass stage, with y as their running sum.
		/// </summary>
		private int[] hp_data = new int[29];

		private int y;

		private int hp_ptr;

		private int derI;

		private int[] derBuff = new int[2];

		private int derI2;

		private int[] derBuff2 = new int[2];

		/// <summary>
		/// Last 18 rectified derivative values, with their running sum in mwv_sum.
		/// </summary>
		private int[] mwv_data = new int[18];

		private int mwv_sum;

		private int mwv_ptr;
        /// <summary>
        /// Resets every stage; the reset also pushes zero samples through, which only advances the
        /// pointers because all history is still zero.
        /// </summary>
        public QrsFilter()
		{
			this.QRSFilter(0, 1);
		}
		~QrsFilter()
		{
		}

		/// <summary>
		/// Passes one sample through lpfilt, hpfilt, deriv2, absolute value and mvwint and returns
		/// the integrated value. A nonzero init clears all stages first and then still processes
		/// datum.
		/// </summary>
		public int QRSFilter(int datum, int init)
		{
			if (init != 0)
			{
				this.hpfilt(0, 1);
				this.lpfilt(0, 1);
				this.mvwint(0, 1);
				this.deriv1(0, 1);
				this.deriv2(0, 1);
			}
			int num = this.lpfilt(datum, 0);
			num = this.hpfilt(num, 0);
			num = this.deriv2(num, 0);
			num = Math.Abs(num);
			return this.mvwint(num, 0);
		}
		/// <summary>
		/// Computes y[n] = 2y[n-1] - y[n-2] + x[n] - 2x[n-6] + x[n-12] and returns it divided by
		/// 36. Before the new sample is stored, lp_data[lp_ptr] still holds the input from 12 calls
		/// ago and lp_data[delayed] the one from 6 calls ago.
		/// </summary>
		public int lpfilt(int datum, int init)
		{
			if (init != 0)
			{
				for (this.lp_ptr = 0; this.lp_ptr < 12; this.lp_ptr++)
				{
					this.lp_data[this.lp_ptr] = 0;
				}
				this.y2 = (this.y1 = 0);
				this.lp_ptr = 0;
			}
			int delayed = this.lp_ptr - 6;
			if (delayed < 0)
			{
				delayed += 12;
			}
			int output = (this.y1 << 1) - this.y2 + datum - (this.lp_data[delayed] << 1) + this.lp_data[this.lp_ptr];
			this.y2 = this.y1;
			this.y1 = output;
			// y1 keeps the undivided value, so the division only affects what is returned; right
			// after a reset an input of 36 returns 1 and an input of 35 returns 0.
			int result = output / 36;
			this.lp_data[this.lp_ptr] = datum;
			if (++this.lp_ptr == 12)
			{
				this.lp_ptr = 0;
			}
			return result;
		}

		/// <summary>
		/// Subtracts the mean of the last 29 inputs from the input 14 calls ago. y adds the new
		/// sample and drops the one from 29 calls ago, which still sits at hp_ptr until
		/// overwritten. For a constant input of 29 once the buffer is full, y is 841 and the result
		/// is 29 - 29 = 0.
		/// </summary>
		public int hpfilt(int datum, int init)
		{
			if (init != 0)
			{
				for (this.hp_ptr = 0; this.hp_ptr < 29; this.hp_ptr++)
				{
					this.hp_data[this.hp_ptr] = 0;
				}
				this.hp_ptr = 0;
				this.y = 0;
			}
			this.y += datum - this.hp_data[this.hp_ptr];
			int delayed = this.hp_ptr - 14;
			if (delayed < 0)
			{
				delayed += 29;
			}
			int result = this.hp_data[delayed] - this.y / 29;
			this.hp_data[this.hp_ptr] = datum;
			if (++this.hp_ptr == 29)
			{
				this.hp_ptr = 0;
			}
			return result;
		}

		/// <summary>
		/// With a two-entry ring the replaced value is the input from two calls ago, so the result
		/// is x[n] - x[n-2]. A nonzero init only clears the buffer and returns 0 without storing x.
		/// </summary>
		public int deriv1(int x, int init)
		{
			if (init != 0)
			{
				for (this.derI = 0; this.derI < 2; this.derI++)
				{
					this.derBuff[this.derI] = 0;
				}
				this.derI = 0;
				return 0;
			}
			int result = x - this.derBuff[this.derI];
			this.derBuff[this.derI] = x;
			if (++this.derI == 2)
			{
				this.derI = 0;
			}
			return result;
		}

		/// <summary>
		/// Same computation as deriv1 on its own buffer; this is the one QRSFilter uses.
		/// </summary>
		public int deriv2(int x, int init)
		{
			if (init != 0)
			{
				for (this.derI2 = 0; this.derI2 < 2; this.derI2++)
				{
					this.derBuff2[this.derI2] = 0;
				}
				this.derI2 = 0;
				return 0;
			}
			int result = x - this.derBuff2[this.derI2];
			this.derBuff2[this.derI2] = x;
			if (++this.derI2 == 2)
			{
				this.derI2 = 0;
			}
			return result;
		}

		/// <summary>
		/// Running sum over the last 18 inputs, returned as their truncated mean capped at 32000:
		/// 18 inputs of 36000 sum to 648000, a mean of 36000, so 32000 is returned. Until 18
		/// samples have passed, the zeros left by the reset still count toward the divisor.
		/// </summary>
		public int mvwint(int datum, int init)
		{
			if (init != 0)
			{
				for (this.mwv_ptr = 0; this.mwv_ptr < 18; this.mwv_ptr++)
				{
					this.mwv_data[this.mwv_ptr] = 0;
				}
				this.mwv_sum = 0;
				this.mwv_ptr = 0;
			}
			this.mwv_sum += datum;
			this.mwv_sum -= this.mwv_data[this.mwv_ptr];
			this.mwv_data[this.mwv_ptr] = datum;
			if (++this.mwv_ptr == 18)
			{
				this.mwv_ptr = 0;
			}
			int result;
			if (this.mwv_sum / 18 > 32000)
			{
				result = 32000;
			}
			else
			{
				result = this.mwv_sum / 18;
			}
			return result;
		}
	}
	/// <summary>
	/// State of one connected device: its ids from the announcing packet, the latest etco2 and
	/// respitory_rate readings, an open data file and the Command slots for outgoing commands.
	/// status takes the values 0, 1, 3 and 4 in the methods below.
	/// </summary>
	public class Dongle
	{
		private const long classId = 10L;
		public const int BAD_VALUE = -1;
		public const int STATUS_ACTIVE = 1;
		public const int STATUS_INACTIVE = 0;

		public enum Status : int
		{
			Old = STATUS_INACTIVE,
			New = STATUS_ACTIVE
		}
		public int status;
		public int dongle_id;
		public int data_sequence_number;
		public int etco2;
		public int respitory_rate;
		public bool uploadComplete;
		/// <summary>
		/// Set to Environment.TickCount on clear; that int count wraps after about 24.9 days of
		/// uptime, so elapsed time is best found by subtraction.
		/// </summary>
		public int lastUdpReceivemSec;
		public DateTime monitoring_period_end;
		public char[] medical_id = new char[5];

		public char[] unique_id = new char[4];

		/// <summary>
		/// All question marks; CreateNewDongle opens no data file for a device whose unique id
		/// equals this.
		/// </summary>
		public static char[] UNIQUE_ID_UNKNOWN = new char[]
		{
			'?',
			'?',
			'?',
			'?'
		};
		public Stream data_file_handle;
		public string ip_address;
		public string path;
		/// <summary>
		/// Two slots, so at most two commands can be outstanding at once.
		/// </summary>
		public Command[] sendCommands;

		public Dongle()
		{
			this.ClearDongle();
		}

		/// <summary>
		/// Resets readings to -1 and status to 0 and replaces both Command slots with new ones, so
		/// any queued command is dropped. unique_id, ip_address, path and data_file_handle keep
		/// their values and the file is not closed here, which is why CreateNewDongle closes it
		/// first.
		/// </summary>
		public void ClearDongle()
		{
			this.dongle_id = -1;
			this.data_sequence_number = -1;
			this.etco2 = -1;
			this.respitory_rate = -1;
			this.uploadComplete = false;
			this.lastUdpReceivemSec = Environment.TickCount;
			this.sendCommands = new Command[2];
			this.status = 0;
			for (int i = 0; i < this.sendCommands.Length; i++)
			{
				this.sendCommands[i] = new Command();
			}
		}

		/// <summary>
		/// Rebuilds the state from an announcement packet: byte 10 is the id and bytes 6 to 9 the
		/// unique id, so rawData must have at least 11 bytes. status stays 4 while the record is
		/// opened and then becomes 1 on success or 0 on failure; an unknown unique id sets 1
		/// without opening a file.
		/// </summary>
		public void CreateNewDongle(byte[] rawData, string ipAddress)
		{
			if (this.data_file_handle != null)
			{
				this.CloseDongle();
			}
			this.ClearDongle();
			this.status = 4;
			this.dongle_id = (int)rawData[10];
			this.unique_id[0] = (char)rawData[6];
			this.unique_id[1] = (char)rawData[7];
			this.unique_id[2] = (char)rawData[8];
			this.unique_id[3] = (char)rawData[9];
			this.ip_address = ipAddress;
			if (!PatientContainer.CompareUniqueId(this.unique_id, Dongle.UNIQUE_ID_UNKNOWN))
			{
				this.CreateRecord();
			}
			else
			{
				this.status = 1;
			}
		}

		/// <summary>
		/// Builds the file name from dongle_id and unique_id inside a data folder on
		/// Program.DIRECTORY_DRIVE, creating the folder when needed. An existing file is opened
		/// read-write with read-write sharing, and either way the stream starts at position 0; any
		/// exception leaves status 0 and only writes an error line.
		/// </summary>
		public void CreateRecord()
		{
			try
			{
				this.path = string.Format(Program.DIRECTORY_DRIVE + "\\MIVAREL DATA\\dongle_{0}_{1}.dat", this.dongle_id, new string(this.unique_id));
			    if (!Directory.Exists(Program.DIRECTORY_DRIVE + "\\MIVAREL DATA"))
			    {
			        Directory.CreateDirectory(Program.DIRECTORY_DRIVE + "\\MIVAREL DATA");
			    }
			    if (!File.Exists(this.path))
				{
					this.data_file_handle = File.Create(this.path);
				}
				else
				{
					this.data_file_handle = File.Open(this.path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
				}
				this.status = 1;
			}
			catch
			{
				Console.Error.WriteLine("Error with 4");
				this.status = 0;
			}
		}
		/// <summary>
		/// status is 3 only during the close and 0 afterwards; a null handle or a failing Close is
		/// caught and logged, so the error does not reach the caller.
		/// </summary>
		public void CloseDongle()
		{
			this.status = 3;
			try
			{
				this.data_file_handle.Close();
			}
			catch
			{
				Console.Error.WriteLine("Error with 5");
			}
			this.status = 0;
		}
		/// <summary>
		/// Puts the buffer in the first free slot and ends the loop by pushing i past the end. The
		/// slot records the current data_sequence_number, which a reply must reach for
		/// RemoveCommand to free it. When both slots are busy the buffer is dropped with no signal
		/// to the caller.
		/// </summary>
		public void AddCommand(byte[] buffer)
		{
			for (int i = 0; i < this.sendCommands.Length; i++)
			{
			    if (this.sendCommands[i].CanAddCommand())
				{
					this.sendCommands[i].SetCommandBuffer(buffer, this.data_sequence_number);
					i = this.sendCommands.Length;
				}
			}
		}
		/// <summary>
		/// Orders by dongle_id with nulls first; its shape matches Comparison&lt;Dongle&gt;, so it
		/// can be passed to List&lt;Dongle&gt;.Sort.
		/// </summary>
		public static int Comparer(Dongle dongle1, Dongle dongle2)
		{
			if (dongle1 == null)
			{
				if (dongle2 == null)
				{
					return 0;
				}
				return -1;
			}
			else
			{
				if (dongle2 == null)
				{
					return 1;
				}
				return dongle1.dongle_id.CompareTo(dongle2.dongle_id);
			}
		}
		/// <summary>
		/// A negative etco2 or 255 is reported as -1, the same as the cleared value; ETCO2 shows
		/// "--" for the same cases.
		/// </summary>
		public int ETCO2_VAL
		{
			get
			{
				if (this.etco2 < 0 || this.etco2 == 255)
				{
					return -1;
				}
				return this.etco2;
			}
		}
		/// <summary>
		/// Same rule as ETCO2_VAL, applied to respitory_rate.
		/// </summary>
		public int RR_VAL
		{
			get
			{
				if (this.respitory_rate < 0 || this.respitory_rate == 255)
				{
					return -1;
				}
				return this.respitory_rate;
			}
		}
		public string ETCO2
		{
			get
			{
				if (this.etco2 < 0 || this.etco2 == 255)
				{
					return "--";
				}
				return this.etco2.ToString();
			}
		}
		public string RR
		{
			get
			{
				if (this.respitory_rate < 0 || this.respitory_rate == 255)
				{
					return "--";
				}
				return this.respitory_rate.ToString();
			}
		}
	}
	/// <summary>
	/// Accumulates summary features from windows of samples: first valid values, running minima,
	/// means and least-squares slopes. Any entry equal to the sentinel passed to the constructor
	/// counts as missing, and every feature starts as that sentinel until enough data arrives.
	/// Matching uses exact double equality, so the sentinel must be stored exactly as given.
	/// </summary>
	public class LsiVars
	{
		private const long classId = 23L;
		private const double BAD_VALUE = -999.0;
		private double _initSys;
		private double _initHr;
		private double _initSi;
		private double _initPp;
		private double _minSys;
		private double _minDia;
		private double _gcs;
		private double _meanSys;
		private double _meanDia;
		private double _meanMap;
		private double _meanSpo2;
		private double _meanRr;
		private double _meanHr;
		private double _slopeSys;
		private double _slopeDia;
		private double _slopeMap;
		private double _slopeSpo2;
		private double _slopeRr;
		private double _slopeHr;
		private int _lastMinDsn;
		private bool _initVarsDone;
		private double _invalid;
		public LsiVars(double invalid)
		{
			this._invalid = invalid;
			this._initSys = this._invalid;
			this._initHr = this._invalid;
			this._initSi = this._invalid;
			this._initPp = this._invalid;
			this._minSys = this._invalid;
			this._minDia = this._invalid;
			this._gcs = this._invalid;
			this._meanSys = this._invalid;
			this._meanDia = this._invalid;
			this._meanMap = this._invalid;
			this._meanSpo2 = this._invalid;
			this._meanRr = this._invalid;
			this._meanHr = this._invalid;
			this._slopeSys = this._invalid;
			this._slopeDia = this._invalid;
			this._slopeMap = this._invalid;
			this._slopeSpo2 = this._invalid;
			this._slopeRr = this._invalid;
			this._slopeHr = this._invalid;
			this._lastMinDsn = 0;
			this._initVarsDone = false;
		}
		/// <summary>
		/// Keeps running minima across calls, not per window. A stored minimum equal to the
		/// sentinel is replaced by the next entry even if that entry is also missing; after that
		/// only smaller valid entries replace it. For sys = [missing, 120, 110, missing] from a
		/// fresh start the minimum becomes 120, then 110. dia is walked with sys's indices, so it
		/// must be at least as long.
		/// </summary>
		public void SetMinVars(double[] sys, double[] dia)
		{
			for (int i = 0; i < sys.Length; i++)
			{
				if ((sys[i] != this._invalid && this._minSys > sys[i]) || this._minSys == this._invalid)
				{
					this._minSys = sys[i];
				}
				if ((dia[i] != this._invalid && this._minDia > dia[i]) || this._minDia == this._invalid)
				{
					this._minDia = dia[i];
				}
			}
		}
		/// <summary>
		/// Steps run in a fixed order: first values until all four are found, then minima, means
		/// and slopes for this window, and finally dsn is recorded for the DSN property.
		/// </summary>
		public void SetVars(double[] sys, double[] dia, double[] map, double[] hr, double[] spo2, double[] rr, double[] si, double[] pp, double gcs, int dsn)
		{
			if (!this.IsInitSet())
			{
				this.SetInitVars(sys, hr, si, pp);
			}
			this.SetMinVars(sys, dia);
			this.SetMeanVars(gcs, sys, dia, map, spo2, rr, hr);
			this.SetSlopeVars(sys, dia, map, spo2, rr, hr);
			this._lastMinDsn = dsn;
		}

		public bool IsInitSet()
		{
			return this._initVarsDone;
		}
		/// <summary>
		/// Each initial value takes the first valid entry seen, and a value already found is kept
		/// on later calls, so only still-missing ones are filled. The done flag is set only when
		/// all four are found, after which SetVars stops calling this. si and pp are walked with
		/// hr's indices and must be at least as long.
		/// </summary>
		private void SetInitVars(double[] sys, double[] hr, double[] si, double[] pp)
		{
			for (int i = 0; i < sys.Length; i++)
			{
				if (this._initSys == this._invalid && sys[i] != this._invalid)
				{
					this._initSys = sys[i];
				}
			}
			for (int j = 0; j < hr.Length; j++)
			{
				if (this._initHr == this._invalid && hr[j] != this._invalid)
				{
					this._initHr = hr[j];
				}
				if (this._initSi == this._invalid && si[j] != this._invalid)
				{
					this._initSi = si[j];
				}
				if (this._initPp == this._invalid && pp[j] != this._invalid)
				{
					this._initPp = pp[j];
				}
			}
			if (this._initSys != this._invalid && this._initHr != this._invalid && this._initSi != this._invalid && this._initPp != this._invalid)
			{
				this._initVarsDone = true;
			}
		}
		/// <summary>
		/// Means and gcs are replaced on every call rather than accumulated, so they describe only
		/// the latest window.
		/// </summary>
		private void SetMeanVars(double gcs, double[] sys, double[] dia, double[] map, double[] spo2, double[] rr, double[] hr)
		{
			this._gcs = gcs;
			this._meanSys = this.CalculateMean(sys);
			this._meanDia = this.CalculateMean(dia);
			this._meanMap = this.CalculateMean(map);
			this._meanSpo2 = this.CalculateMean(spo2);
			this._meanRr = this.CalculateMean(rr);
			this._meanHr = this.CalculateMean(hr);
		}

		private void SetSlopeVars(double[] sys, double[] dia, double[] map, double[] spo2, double[] rr, double[] hr)
		{
			this._slopeSys = this.CalculateSlope(sys, this._meanSys);
			this._slopeDia = this.CalculateSlope(dia, this._meanDia);
			this._slopeMap = this.CalculateSlope(map, this._meanMap);
			this._slopeSpo2 = this.CalculateSlope(spo2, this._meanSpo2);
			this._slopeRr = this.CalculateSlope(rr, this._meanRr);
			this._slopeHr = this.CalculateSlope(hr, this._meanHr);
		}

		/// <summary>
		/// Mean of the valid entries, or the sentinel when fewer than 40 are valid: a 60-entry
		/// window with 30 valid entries yields the sentinel, while one with 45 valid entries
		/// averages those 45.
		/// </summary>
		private double CalculateMean(double[] values)
		{
			int count = 0;
			double sum = 0.0;
			for (int i = 0; i < values.Length; i++)
			{
				if (values[i] != this._invalid)
				{
					sum += values[i];
					count++;
				}
			}
			if (count < 40)
			{
				return this._invalid;
			}
			return sum / count;
		}

	    private double _depCalculateSlope(double[] values, double meanValue)
		{
			double numerator = 0.0;
			double denominator = 0.0;
			double middle = 0.0;
			double result = 0.0;
			int missing = 0;
			middle = values.Length / 2;
			for (int i = 0; i < values.Length; i++)
			{
				if (values[i] != this._invalid)
				{
					denominator += (i - (int)middle) * (i - (int)middle);
					if (denominator != 0.0)
					{
						numerator += (values[i] - meanValue) * (i - (int)middle);
					}
				}
				else
				{
					missing++;
				}
			}
			if (missing > 40 && denominator != 0.0 && meanValue != this._invalid)
			{
				result = this._invalid;
			}
			else
			{
				result = numerator / denominator * 180.0;
			}
			return result;
		}

		/// <summary>
		/// Least-squares slope of value against array index over the valid entries, multiplied by
		/// 180. For [1, 2, 3]: count 3, index sum 3, value sum 6, product sum 8, squared-index sum
		/// 5, so (24 - 18) / (15 - 9) = 1 and the result is 180. Fewer than two valid entries make
		/// the denominator 0 and give the sentinel.
		/// </summary>
		private double CalculateSlope(double[] values, double meanValue)
		{
			double numerator = 0.0;
			double denominator = 0.0;
			double result = 0.0;
			int count = 0;
			double sumIndex = 0.0;
			double sumValue = 0.0;
			double sumProduct = 0.0;
			double sumIndexSquared = 0.0;
			for (int i = 0; i < values.Length; i++)
			{
				if (values[i] != this._invalid)
				{
					count++;
					sumIndex += i;
					sumValue += values[i];
					sumProduct += i * values[i];
					sumIndexSquared += i * i;
				}
			}
			numerator = count * sumProduct - sumIndex * sumValue;
			denominator = count * sumIndexSquared - sumIndex * sumIndex;
			// values.Length - 40 is negative for windows shorter than 40, and then any number of
			// missing entries passes this test.
			if (count < values.Length - 40 || denominator == 0.0)
			{
				result = this._invalid;
			}
			else
			{
				result = numerator / denominator * 180.0;
			}
			return result;
		}

		/// <summary>
		/// Fixed order of 19 features: gcs, first sys and hr, slope and mean pairs for sys, dia,
		/// map, spo2, rr and hr, then the two minima and first si and pp. VarToArrayFakeGcs and
		/// both ToString methods use the same order, so a change here must be made in all of them.
		/// </summary>
		public double[] VarToArray()
		{
			return new double[]
			{
				this._gcs,
				this._initSys,
				this._initHr,
				this._slopeSys,
				this._meanSys,
				this._slopeDia,
				this._meanDia,
				this._slopeMap,
				this._meanMap,
				this._slopeSpo2,
				this._meanSpo2,
				this._slopeRr,
				this._meanRr,
				this._slopeHr,
				this._meanHr,
				this._minSys,
				this._minDia,
				this._initSi,
				this._initPp
			};
		}

		/// <summary>
		/// Same array with the given value in place of the stored gcs.
		/// </summary>
		public double[] VarToArrayFakeGcs(int value)
		{
			return new double[]
			{
				(double)value,
				this._initSys,
				this._initHr,
				this._slopeSys,
				this._meanSys,
				this._slopeDia,
				this._meanDia,
				this._slopeMap,
				this._meanMap,
				this._slopeSpo2,
				this._meanSpo2,
				this._slopeRr,
				this._meanRr,
				this._slopeHr,
				this._meanHr,
				this._minSys,
				this._minDia,
				this._initSi,
				this._initPp
			};
		}
		/// <summary>
		/// Comma-joined line of the same 19 values with three decimals, the first being value
		/// instead of gcs; the number format follows the current culture.
		/// </summary>
		public string ToString(int value)
		{
			return string.Format("{0:0.000},{1:0.000},{2:0.000},{3:0.000},{4:0.000},{5:0.000},{6:0.000},{7:0.000},{8:0.000},{9:0.000},{10:0.000},{11:0.000},{12:0.000},{13:0.000},{14:0.000},{15:0.000},{16:0.000},{17:0.000},{18:0.000}", new object[]
			{
				(double)value,
				this._initSys,
				this._initHr,
				this._slopeSys,
				this._meanSys,
				this._slopeDia,
				this._meanDia,
				this._slopeMap,
				this._meanMap,
				this._slopeSpo2,
				this._meanSpo2,
				this._slopeRr,
				this._meanRr,
				this._slopeHr,
				this._meanHr,
				this._minSys,
				this._minDia,
				this._initSi,
				this._initPp
			});
		}

		/// <summary>
		/// Declared without override, so it hides object.ToString: a call through an object-typed
		/// reference runs the base method instead of this one.
		/// </summary>
		public string ToString()
		{
			return string.Format("{0:0.000},{1:0.000},{2:0.000},{3:0.000},{4:0.000},{5:0.000},{6:0.000},{7:0.000},{8:0.000},{9:0.000},{10:0.000},{11:0.000},{12:0.000},{13:0.000},{14:0.000},{15:0.000},{16:0.000},{17:0.000},{18:0.000}", new object[]
			{
				this._gcs,
				this._initSys,
				this._initHr,
				this._slopeSys,
				this._meanSys,
				this._slopeDia,
				this._meanDia,
				this._slopeMap,
				this._meanMap,
				this._slopeSpo2,
				this._meanSpo2,
				this._slopeRr,
				this._meanRr,
				this._slopeHr,
				this._meanHr,
				this._minSys,
				this._minDia,
				this._initSi,
				this._initPp
			});
		}

		/// <summary>
		/// dsn passed to the latest SetVars call, or 0 before any.
		/// </summary>
		public int DSN
		{
			get
			{
				return this._lastMinDsn;
			}
		}
	}
	/// <summary>
	/// A manually entered record of one kind, chosen by VITALID: ID_GCS with a total and E, V and M
	/// parts, or ID_RADIAL with one value. Instances sort by DSN through CompareTo, and the text
	/// timestamp treats dsn as seconds.
	/// </summary>
	public class ManualVital : IComparable
	{
		private const long classId = 26L;
		public const int ID_GCS = 1;
		public const int ID_RADIAL = 2;
		private string _timeStamp;

		private int _dsn;

		private int _vitalId;

		private int _gcs;

		private int _gcs_e;

		private int _gcs_v;

		private int _gcs_m;

		private int _radial;
        /// <summary>
        /// All fields -1 and no timestamp, so TIMESTAMP is null until SetGcs or SetRadial is
        /// called.
        /// </summary>
        public ManualVital()
		{
			this._gcs = -1;
			this._gcs_e = -1;
			this._gcs_v = -1;
			this._gcs_m = -1;
			this._radial = -1;
			this._vitalId = -1;
			this._dsn = -1;
		}
		/// <summary>
		/// The radial field stays at the int default 0 here, unlike the -1 set by the parameterless
		/// constructor.
		/// </summary>
		public ManualVital(int gcs, int e, int v, int m, int dsn, int maxDsn)
		{
			this._vitalId = 1;
			this._gcs = gcs;
			this._gcs_e = e;
			this._gcs_v = v;
			this._gcs_m = m;
			this._dsn = dsn;
			// Formats h:mm:ss with unbounded hours; a dsn of 3725 gives 1:02:05.
			this._timeStamp = string.Format("{0:0}:{1:00}:{2:00}", this._dsn / 3600, this._dsn % 3600 / 60, this._dsn % 60);
		}
		public ManualVital(int radial, int dsn, int maxDsn)
		{
			this._vitalId = 2;
			this._radial = radial;
			this._dsn = dsn;
			this._timeStamp = string.Format("{0:0}:{1:00}:{2:00}", this._dsn / 3600, this._dsn % 3600 / 60, this._dsn % 60);
		}

		/// <summary>
		/// Switching an existing record to GCS leaves its earlier radial value in place; only the
		/// kind, GCS fields, dsn and timestamp change.
		/// </summary>
		public void SetGcs(int gcs, int e, int v, int m, int dsn, int maxDsn)
		{
			this._vitalId = 1;
			this._gcs = gcs;
			this._gcs_e = e;
			this._gcs_v = v;
			this._gcs_m = m;
			this._dsn = dsn;
			this._timeStamp = string.Format("{0:0}:{1:00}:{2:00}", this._dsn / 3600, this._dsn % 3600 / 60, this._dsn % 60);
		}

		/// <summary>
		/// Leaves any earlier GCS values in the record.
		/// </summary>
		public void SetRadial(int radial, int dsn, int maxDsn)
		{
			this._vitalId = 2;
			this._radial = radial;
			this._dsn = dsn;
			this._timeStamp = string.Format("{0:0}:{1:00}:{2:00}", this._dsn / 3600, this._dsn % 3600 / 60, this._dsn % 60);
		}
		/// <summary>
		/// Ascending by dsn; other must be a non-null ManualVital, since the cast throws
		/// InvalidCastException for another type and a null reference throws
		/// NullReferenceException.
		/// </summary>
		public int CompareTo(object other)
		{
			return this._dsn.CompareTo(((ManualVital)other).DSN);
		}

		public int VITALID
		{
			get
			{
				return this._vitalId;
			}
			// Changes the kind without clearing or filling any values.
			set
			{
				this._vitalId = value;
			}
		}

		public int DSN
		{
			get
			{
				return this._dsn;
			}
			// Changes the sort position but does not update TIMESTAMP.
			set
			{
				this._dsn = value;
			}
		}

		public int GCS
		{
			get
			{
				return this._gcs;
			}
		}

		public int GCS_E
		{
			get
			{
				return this._gcs_e;
			}
		}
		public int GCS_V
		{
			get
			{
				return this._gcs_v;
			}
		}
		public int GCS_M
		{
			get
			{
				return this._gcs_m;
			}
		}
		public int RADIAL
		{
			get
			{
				return this._radial;
			}
		}
		public string TIMESTAMP
		{
			get
			{
				return this._timeStamp;
			}
		}
	}
}
