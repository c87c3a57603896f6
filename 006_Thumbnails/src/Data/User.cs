/*
 * Holds a user's name, password and optional last-visit time, turns them into one tab-separated
 * line and parses such a line back. Two users are equal when both name and password match. The
 * hash uses the name alone, which stays consistent because equal users always share a name.
 */
using System;

namespace Thumbnails.Data
{
    public class User
    {
        public string Name { get; internal set; }
        public string Password { get; internal set; }
        public DateTime? LastVisit { get; private set; }

        public User()
        {
            Name = "";
            Password = "";
            LastVisit = null;
        }

        /// <summary>
        /// For a line such as "ann\tpw\t", the third token is empty, DateTime.Parse throws
        /// FormatException, and LastVisit stays null. On a short line, fields assigned before the
        /// failure keep their values and later fields stay null.
        /// </summary>
        public User(string line)
        {
            try
            {
                string[] tokens = line.Split(new char[] { '\t' });
                Name = tokens[0];
                Password = tokens[1];
                LastVisit = DateTime.Parse(tokens[2]);
            }
            catch (ArgumentNullException)
            {
                LastVisit = null;
            }
            catch (FormatException)
            {
                LastVisit = null;
            }
            catch (IndexOutOfRangeException)
            {
                LastVisit = null;
            }
        }
        public void SetLastVisit()
        {
            LastVisit = DateTime.Now;
        }
        public override string ToString()
        {
            // The trailing tab is written even when there is no date, so the line still splits
            // into three tokens.
            string s = Name + "\t" + Password + "\t";

            if (LastVisit != null)
            {
                s += LastVisit.ToString();
            }
            return s;
        }
        public static bool operator ==(User user1, User user2)
        {
            // object.Equals is used instead of == so the check does not call this operator again.
            if (object.Equals(user1, null))
            {
                return (object.Equals(user2, null));
            }
            if (object.Equals(user2, null))
            {
                // When execution reaches here, user1 is known to be non-null, so this returns
                // false.
                return (object.Equals(user1, null));
            }
            return (user1.Name == user2.Name && user1.Password == user2.Password);
        }
        public static bool operator !=(User user1, User user2)
        {
            return (!(user1 == user2));
        }
        public override bool Equals(object obj)
        {
            return (this == (obj as User));
        }
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
    }
}
