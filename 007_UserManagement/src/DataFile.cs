/*
 * Keeps users in a dictionary keyed by name and stores them as a tab-separated text file in the
 * application's isolated storage. LoadUsers must run first, because it creates the dictionary that
 * AddUser, GetUser, ValidateUser and SaveUsers all read. Each user is one line: it is parsed by
 * User's line constructor and written back by User's ToString. AddUser rewrites the whole file
 * after every successful add.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage ;
using System.IO;

namespace UserManagement
{
    public class DataFile
    {
        private const string DATA_FILE_NAME = "ThumbnailsData.2.txt";
        private Dictionary<string, User> _users;
        public void LoadUsers() 
        {
            // A fresh dictionary means a missing file yields no users, and a repeated call
            // replaces the loaded users rather than merging with them.
            _users = new Dictionary<string, User>();

            using (IsolatedStorageFile isf = 
                IsolatedStorageFile.GetUserStoreForApplication()) 
            {
                if (isf.FileExists(DATA_FILE_NAME))
                {
                    using (IsolatedStorageFileStream fileStream 
                        = isf.OpenFile(DATA_FILE_NAME, FileMode.Open))
                    {
                        using (StreamReader reader = new StreamReader(fileStream))
                        {
                            string line;
                            User user;
                            do
                            {
                                line = reader.ReadLine() ;
                                if (line != null)
                                {
                                    user = new User(line);
                                    // Dictionary.Add throws ArgumentException if two lines carry
                                    // the same name, which ends the load with the dictionary only
                                    // partly filled.
                                    _users.Add(user.Name, user);
                                }
                            } while (line != null);

                        }
                    }
                }
            }
        }

        public void SaveUsers()
        {
            using (IsolatedStorageFile isf = 
                IsolatedStorageFile.GetUserStoreForApplication()) 
            using (IsolatedStorageFileStream fileStream = 
                isf.OpenFile(DATA_FILE_NAME, FileMode.Create)) 
            using (StreamWriter writer = new StreamWriter(fileStream)) 
            {

                foreach (User user in _users.Values)
                {
                    writer.WriteLine(user.ToString());
                }

            }
        }

        public void AddUser(User newUser)
        {
            // Both checks run before the dictionary is touched, so when either exception is thrown
            // nothing is added or saved.
            if (newUser.Name == null || newUser.Name.Length == 0)        
            {
                throw new Exception("Name may not be empty");
            }

            if (_users.ContainsKey(newUser.Name))
            {
                throw new Exception("This name already exists");
            }

            _users.Add(newUser.Name, newUser);
            SaveUsers();
        }

        public bool ValidateUser(User inputUser)
        {
            if (inputUser == null) 
            {
                return false;
            } 
            else
            {
                User user = GetUser(inputUser.Name);
                // This uses User's overloaded ==, which compares Name and Password rather than
                // references. An unknown name gives null, and null == a non-null user is false.
                return user == inputUser;
            }
        }

        public User GetUser(string name)
        {
            if (_users.ContainsKey(name))
            {
                return _users[name];
            }
            return null;
        }
    }
}
