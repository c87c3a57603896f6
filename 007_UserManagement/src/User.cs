/*
 * Holds one user record and converts it to and from a single tab-separated line of name, password
 * and last-visit time. Equality through ==, != and Equals compares name and password only, and
 * DataFile.ValidateUser relies on this to check a login.
 */
using System;

namespace UserManagement
{
    public class User
    {
        public User()
        {
            Name = "";
            Password = "";
            LastVisit = null;
        }

        public User(string line) 
        {
            // Fields are set in order, so a short line keeps the values read before the failure.
            // For example, "bob\tpw" gives Name bob and Password pw, and the missing third part
            // leaves LastVisit null through the index exception.
            try 
            {
                char[] delimiters = {'\t'} ;
                string[] values = line.Split(delimiters);
                Name = values[0];
                Password = values[1];
                LastVisit = DateTime.Parse(values[2]);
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

        public string Name { get; set; }
        public string Password { get; set; }
        
        public DateTime? LastVisit { get; private set; }

        public void SetLastVisit()
        {
            LastVisit = DateTime.Now;
        }

        public override string ToString()
        {
            // The trailing tab is written even without a date. Splitting "bob\tpw\t" gives an
            // empty third part, DateTime.Parse rejects it with FormatException, and LastVisit
            // reads back as null.
            string retVal = Name + "\t" + Password + "\t";

            if (LastVisit.HasValue) 
            {
                retVal += LastVisit.ToString(); 
            } 

            return retVal ;
        }

        public static Boolean operator == (User user1, User user2)
        {
            // object.Equals tests for null here because == would call this operator again.
            if (object.Equals(user1, null)) {
                return object.Equals(user2, null); 
            }
            if (object.Equals(user2, null)) {
                return object.Equals(user1, null);              
            }
            return user1.Name == user2.Name && user1.Password == user2.Password;   
        }

        public static Boolean operator != (User user1, User user2)
        {
            return !(user1 == user2);
        }


        public override bool Equals(object obj)
        {
            return this == (obj as User);
        }

        public override int GetHashCode()
        {
            // Hashing only Name agrees with equality, since users that compare equal share a name.
            return Name.GetHashCode();
        }
    }

}
