using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace TorvoTro {
    public class Security{
        
        /// <summary>
        /// Unique class identifier number 
        /// </summary>
        private const long classId = 32L;
        private List<User> userList = new List<User>();
        public const string DELIM = "\t";
        public string _version;
        public string _versionInt;
        public Boolean _isServer;
        private string _path;

        private Boolean _modified;
        public Security(){
            this._version = "0";
            this._isServer = true;

            this._path = "bin//user.dat";
            this._modified = false;
        }

        /// <summary>
        /// Saves at finalization only if _modified is set, and among these methods only AddNewUser
        /// sets it.
        /// </summary>
        ~Security(){
            if(this._modified){
                 this.SaveUserData();
            }
        }

        public void TryCreateUserData()
        {
            if (!File.Exists(_path))
            {
                // The handle is closed at once so later Open and Truncate calls can reopen the
                // file.
                File.Create(_path).Close();
            }
        }

        public void ReadUserData()
        {
            if (File.Exists(_path))
            {
                try
                {
                    StreamReader sw;
                    Stream s = File.Open(_path, FileMode.Open);
                    sw = new StreamReader(s);
                    char[] DELIM_ARR = new char[] { '\t' };
                    string line;
                    string[] parcel;
                    while ((line = sw.ReadLine()) != null)
                    {
                        parcel = line.Split(DELIM_ARR);
                        // Each line is user, tab, password, as SaveUserData writes it. A line
                        // without a tab throws, the catch ends loading, and users read before it
                        // stay in the list.
                        this.userList.Add(new User(parcel[0].Trim(), parcel[1].Trim(), 0));
                    }
                    sw.Close();
                }
                catch
                {
                    System.Console.WriteLine("Mivarel Config Error");
                }
            }
        }

        public void SaveUserData()
        {
            if (File.Exists(_path))
            {
                try
                {
                    StreamWriter sw;
                    // Truncate needs an existing file, so nothing is written when the file is
                    // missing.
                    Stream s = File.Open(_path, FileMode.Truncate);
                    sw = new StreamWriter(s);
                    String outString;
                    for (int i = 0; i < userList.Count; i++)
                    {
                        outString = String.Format("{0}{1}{2}", userList[i].USER, "\t", userList[i].PASSWORD);
                        sw.WriteLine(outString);
                    }
                    sw.Close();
                }
                catch
                {
                    System.Console.WriteLine("Could not write user/pass");
                }
            }
        }

        /// <summary>
        /// Checks whether the user is in the list:
        /// 
        /// @PARAM username : the user to check is in the database.
        /// </summary>
        /// <param name="username">The Username for the submission</param>
        /// <returns>whether or not the username exist</returns>
        /// 
        public Boolean UserExist(string username)
        {
            for(int i = 0; i < this.userList.Count; i++){
                if(userList[i].USER == username){
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Modifies a user password if the username and oldPassword is valid:
        /// 
        /// @PARAM newPass : new password to set (converted from old password)
        /// @PARAM username : the user to check is in the database.
        /// @PARAM oldPass : the old password to the user
        /// </summary>
        /// <param name="username"></param>
        /// <param name="oldPassword"></param>
        /// <param name="newPassword"></param>
        public int ModifyUser(String username, String oldPassword, String newPassword)
        {
            for(int i = 0; i < this.userList.Count; i++){
                // A Compare result of 3 is taken as username and password matching. Only the first
                // such user is changed.
                if(this.userList[i].Compare(username, oldPassword) == 3){
                    this.userList[i].SetPassword(newPassword);
                    return 6;//USER_PASSWORD_CHANGED
                }
            }
            return 7;//USER_AUTHENICATION_FAILED
        }
        /// <summary>
        /// Delete a user
        /// 
        /// @PARAM username : user being deleted
        /// 
        /// </summary>
        /// <param name="username"></param>
        public int DeleteUser(String username)
        {
            for (int i = 0; i < this.userList.Count; i++)
            {
                if (this.userList[i].USER == username)
                {
                    // Returns right after removing, so only the first entry with this name is
                    // deleted. Names compare case-sensitively.
                    this.userList.RemoveAt(i);
                    return 6;//USER_PASSWORD_CHANGED
                }
            }
            return 7;//USER_AUTHENICATION_FAILED
        }
        /// <summary>
        /// Add a new user to the database.
        /// 
        /// @PARAM password : the password for the new user
        /// @PARAM username : the user to add.
        /// 
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        public int AddNewUser(string username, string password){
            for (int i = 0; i < this.userList.Count; i++)
            {
                // Any Compare result other than 1 for an existing user rejects the new one with 7.
                if (this.userList[i].Compare(username, password) != 1)
                { // if a username or password already exist with a the same match.
                    return 7;
                }
            }
            this.userList.Add(new User(username, password, 0));
            this._modified = true;
            return 6;
        }
        /// <summary>
        /// Check if the user name and password combination is legit.
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public int CheckUser(string username, string password)
        {
            // Returns the first Compare result other than 1. With no users the result is 0;
            // otherwise it is 1 when nothing matched.
            int returnValue = 0;
            for (int i = 0; i < this.userList.Count; i++)
            {
                if ((returnValue = this.userList[i].Compare(username, password)) != 1)
                { 
                    return returnValue;
                }
            }
            return returnValue;
        }
    }
}
