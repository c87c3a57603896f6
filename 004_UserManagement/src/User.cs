/*
 * Holds one user's name, password and optional last-visit time, and converts it to and from a
 * tab-separated line. ToString writes the name, the password and, when set, the visit time. The
 * string constructor reads these back and leaves LastVisit null when the third field is missing or
 * cannot be parsed. ==, != and Equals compare name and password only, and the hash uses the name
 * alone, so equal users hash alike.
 */
using System;

namespace UserManagement
{
    public class User
    {
        public String Name{get; set; }
        public String Password{get; set; }
        public DateTime? LastVisit{get; private set; } //? means nullable

        public User()
        {
            Name="";
            Password="";
            LastVisit=null;
        }
        public User(String line)
        {
            try
            {
                // For example, "ann\tpw\t" splits into "ann", "pw" and "", so Parse throws
                // FormatException and LastVisit ends null. A one-field line sets Name but leaves
                // Password unassigned.
                char [] delimiters = new char[] { '\t' };
                String[] splitted = line.Split(delimiters);
                Name=splitted[0];
                Password=splitted[1];
                LastVisit= DateTime.Parse(splitted[2]);
            }
            catch(ArgumentNullException)
            {
                LastVisit=null;
            }
            catch(FormatException)
            {
                LastVisit=null;
            }
            catch(IndexOutOfRangeException)
            {
                LastVisit=null;
            }
        }

        public void SetLastVisit()
        {
            //set the value of last visit to now
            LastVisit=DateTime.Now;
        }

        public static bool operator == (User user1, User user2)
        {
            // Object.Equals is used instead of == here so the check does not call this operator
            // again.
            if (Object.Equals(user1,null))
            {
                if (Object.Equals(user2,null))
                    return true;
                else
                    return false;
            }
            if (Object.Equals(user2,null))
            {
                if (Object.Equals(user1,null))
                    return true;
                else
                    return false;
            }
            if (user1.Name==user2.Name && user1.Password==user2.Password)
                return true;
            else
                return false;
        }
        public static bool operator != (User user1, User user2)
        {
            return !(user1==user2);
        }
        public override String ToString()
        {
            String s;
            s=Name+"\t"+Password+"\t";
            if (LastVisit != null)
                s+=LastVisit.ToString();
            return s;
        }
        public override bool Equals(Object obj)
        {
            return (this==(obj as User));
        }
        public override int GetHashCode()
        {
            return this.Name.GetHashCode();
        }
  
   }
}
