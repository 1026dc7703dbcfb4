/*
 * Pairs a unique id with an integer timestamp; an empty id marks the record as unset, which Clear
 * restores and IsSet checks.
 */
using System;

namespace TorvoTro
{
	public class PatientConnectionError
	{
		public string	_uniqueId;
    public int 		_timestamp;
		
		public PatientConnectionError ()
		{
			Clear ();
		}
		
		public PatientConnectionError ( string uniqueId, int timestamp)
		{
			SetPatientStamp( uniqueId,  timestamp);
		}
		
		public void SetPatientStamp ( string uniqueId, int timestamp)
		{
			_uniqueId 	= 	uniqueId;
			_timestamp 	= 	timestamp;
		}
		
		public void Clear ()
		{
			_uniqueId = string.Empty;
			_timestamp = 0;			
		}
		
		public bool IsSet ()
		{
			// This needs a non-null id; the default constructor ensures one through Clear.
			if (_uniqueId.Equals (string.Empty))
			{
				return false;
			}
			return true;
		}
	}
}
