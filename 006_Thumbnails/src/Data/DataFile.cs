/*
 * Keeps every user in a dictionary keyed by name, loaded from and saved to a per-application
 * isolated-storage text file with one tab-separated user per line. LoadUsers must run first,
 * because it creates the dictionary that AddUser, ValidateUser and GetUser rely on. AddUser
 * rewrites the whole file after each successful addition. ValidateUser looks a user up by name and
 * then relies on User's == operator, so a match needs both name and password to agree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;

namespace Thumbnails.Data
{
    public class DataFile
    {
        /// <summary>
        /// The file name is fixed, so every load and save in the application reads and writes this
        /// one file.
        /// </summary>
        const string DATA_FILE_NAME = "ThumbnailsData.2.txt";
        Dictionary<string, User> _users;
        internal void LoadUsers()
        {
            // The dictionary is replaced rather than cleared, so a reload drops users that were
            // added but never saved.
            _users = new Dictionary<string, User>();
            using (IsolatedStorageFile userStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (userStore.FileExists(DATA_FILE_NAME))
                {    
                    // Retrieve stored text.
                    string line;
                    using (IsolatedStorageFileStream isoStream = userStore.OpenFile(DATA_FILE_NAME, FileMode.Open))
                    {
                        using (StreamReader rdr = new StreamReader(isoStream))
                        {
                            do
                            {
                                line = rdr.ReadLine();
                                if (line != null)
                                {
                                    User u = new User(line);
                                    // Dictionary.Add throws if two lines carry the same name,
                                    // which aborts the load.
                                    _users.Add(u.Name, u);
                                }
                            } while (line != null);
                        }
                    }
                }
            }
        }
        internal void SaveUsers()
        {
            using (IsolatedStorageFile userStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // Write text.
                using (IsolatedStorageFileStream isoStream = userStore.OpenFile(DATA_FILE_NAME, FileMode.Create))
                {
                    using (StreamWriter wtr = new StreamWriter(isoStream))
                    {
                        foreach (User u in _users.Values)
                        {
                            wtr.WriteLine(u.ToString());
                        }
                    }
                }
            }
          
        }
        internal void AddUser(User newUser)
        {
            // Users with an empty name are refused here and nothing is saved.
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
        internal bool ValidateUser(User inputUser)
        {
            if (inputUser == null)
            {
                return false;
            }
            User user = GetUser(inputUser.Name);
            // Both sides are User, so the overloaded == compares name and password; an unknown
            // name gives null here, which never equals the non-null input.
            return (user == inputUser);
        }


        /// <summary>
        /// Returns null, rather than throwing, when the name is not present.
        /// </summary>
        internal User GetUser(string name) 
        {
            if (_users.ContainsKey(name))
            {
                return _users[name];
            }
            return null;
        }
    }
}
