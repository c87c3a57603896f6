/*
 * Keeps users in a dictionary keyed by name and mirrors it to a tab-separated text file, one user
 * per line. LoadUsers must run first because it creates the dictionary. AddUser rejects empty or
 * repeated names, then rewrites the whole file through SaveUsers. ValidateUser looks a user up by
 * name and compares with User's overloaded ==, so a match needs the same name and password.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace UserManagement
{
    

    /// <summary>
    /// DataFile - this class store info and allow manage it
    /// </summary>
    public class DataFile
    {
        //private fields

        private const string DATA_FILE_NAME = "c:\\temp\\ThumbnailsData.3.txt";
        /// <summary>
        /// Created by LoadUsers and null until then.
        /// </summary>
        Dictionary<string, User> _users;

        public void LoadUsers()
        {
            // Each load starts from an empty dictionary, and it stays empty when the file does not
            // exist.
            _users = new Dictionary<string, User>();
            if (File.Exists(DATA_FILE_NAME))
            {
                using (StreamReader sr = File.OpenText(DATA_FILE_NAME))
                {
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        User newUser = new User(line);
                        // A name that appears twice in the file makes Add throw ArgumentException.
                        _users.Add(newUser.Name, newUser);
                    }
                }

            }
        }
        public void SaveUsers()
        {
            // CreateText creates or truncates the file, so every stored user is written anew on
            // each save.
            using (StreamWriter writer = File.CreateText(DATA_FILE_NAME))
            {
                foreach (User currentUser in _users.Values)
                {
                    writer.WriteLine(currentUser.ToString());
                }
            }
        }

        public void AddUser(User newUser)
        {
            if ((newUser.Name == null) || (newUser.Name.Length == 0))
            {
                throw new Exception("Name may not be empty");
            }
            else if (_users.ContainsKey(newUser.Name))
            {
                throw new Exception("This name already exists");
            }
            else
            {
                _users.Add(newUser.Name, newUser);
                SaveUsers();
            }
        }

        public bool ValidateUser(User inputUser)
        {
            if (inputUser == null) return false;
            User searchUser = GetUser(inputUser.Name);
            return (searchUser == inputUser);
        }

        public User GetUser(String name)
        {
            //return null if not exists
            if (_users.ContainsKey(name)) return _users[name];
            else return null;
        }
    }
}
