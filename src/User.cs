using System;

namespace TorvoTro
{
	class User
	{
		private const long classId = 44;

		public const int INCORRECT_USERNAME	= 1;  //used with compareUser function, user incorrect
		public const int INCORRECT_PASSWORD	= 2; //password incorrect but user correct
		public const int VALID	= 3; //both password and user is correct
		public const int USER_EXIST	= 4; //user already exist, only used with add user function, never used on a reference to a object data member, instead if the add user function returns USER_EXIST, the user was not added
		public const int USER_NOTEXIST	= 5; //user does not exist, only used with delete user function, never used on a reference to a object data member. If deleteUser returns USER_NOT_EXIST, then the user that was specified for deletion does not exist.
		public const int SUCCESS	= 6; //generic for succuessful completion of request
		public const int UNSUCCESS	= 7; //generic for unsuccessful completion of request

		/// <summary>
		/// Permissions are bit flags and combine, e.g. PERM_ADMIN | PERM_EDIT_DEFAULTS = 0x5.
		/// </summary>
		public const int PERM_ADMIN	= 0x1;
		public const int PERM_EDIT_ALARMS	=0x2;
		public const int PERM_EDIT_DEFAULTS	= 0x4;

		//private vars
		private string _username;
		private string _password;
		private int _permission;

		//constructors
		public User ()
		{
			_username = "";
			_password = "";
			_permission = 0;
		}

		public User (string user, string pass, int permission)
		{
			_username = user;
			_password = pass;
			_permission = permission;
		}

		public void SetPassword (string pass)
		{
			_password = pass;
			return;
		}

		/// <summary>
		/// A user with no permission bits counts as invalid even when name and password are set.
		/// </summary>
		public bool isValid ()
		{
			if ( "" == _username )
				return false;
			if ( "" == _password )
				return false;
			if ( 0 == _permission )
				return false;

			return true; //all of the data members have data

		}

		/// <summary>
		/// The name is matched first, case-sensitively: right name with wrong password gives
		/// INCORRECT_PASSWORD; a wrong name gives INCORRECT_USERNAME whatever the password.
		/// </summary>
		public int Compare (string user, string pass)
		{
			//compares the user with data members

			if (_username == user && _password == pass) 
				return VALID; //both parameters match user and pass

			if ( _username == user ) 
				return INCORRECT_PASSWORD; //user but not pass
			
			return INCORRECT_USERNAME; //none match

		}


		public string USER
		{
			get {
				/*returns user data member */
				return _username;
			}
		}


		public string PASSWORD
		{
			get {
				return _password;
			}
		}

		/// <summary>
		/// Culture-aware order for sorting by name: negative, zero or positive; a null user gives a
		/// positive result.
		/// </summary>
		public int CompareSort (string user)
		{
			return _username.CompareTo (user);
		}
	}
}
