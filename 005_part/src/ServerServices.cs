/// <summary>
/// Checks and registers users against a file-backed store, exposed as a WCF service. Each operation
/// builds a fresh DataFile and loads the users before acting, so the single service instance keeps
/// no user data between calls, and the calls are handled one at a time. ValidateUser returns a
/// UserInformation data contract and writes the file back only after a successful match, to record
/// the new visit. AddUser reports failure as an error string rather than as a fault.
/// </summary>
[System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
[System.ServiceModel.ServiceContract(Namespace = "http://www.galasoft.ch")]
[System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.Single, ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Single)]
public class UserManagementService
{
    [System.ServiceModel.OperationContract]
    public UserInformation ValidateUser(string name, string password)
    {
        UserManagement.DataFile datafile = new UserManagement.DataFile();
        // Must run first, because both ValidateUser and GetUser below search the loaded users.
        datafile.LoadUsers();

        UserInformation userInformation = new UserInformation();

        // Validate the user
        UserManagement.User user = new UserManagement.User();
        user.Name = name;
        user.Password = password;
        if (datafile.ValidateUser(user))
        {
            // Get the last visit
            UserManagement.User userMatch = datafile.GetUser(name);
            // Read before SetLastVisit overwrites it, so the caller gets the previous visit, not
            // this one.
            userInformation.LastVisit = userMatch.LastVisit;

            userInformation.PasswordOk = true;

            // Set the new login time
            userMatch.SetLastVisit();
            // Persists the updated visit time; a failed validation never writes the file.
            datafile.SaveUsers();
        }
        else
            userInformation.PasswordOk = false;

        return userInformation;
    }
    [System.ServiceModel.OperationContract]
    public string AddUser(string name, string password)
    {
        UserManagement.DataFile datafile = new UserManagement.DataFile();
        datafile.LoadUsers();

        // LoadUsers above is outside this try, so its exceptions are not turned into a message.
        try
        {
            UserManagement.User user = new UserManagement.User();
            user.Name = name;
            user.Password = password;
            user.SetLastVisit();

            datafile.AddUser(user);
        }
        catch (System.Exception ex)
        {
            // If there is an exception, return the error message
            return ex.Message;
        }
        // Null means success; any other return value is an exception message.
        return null;
    }
}

[System.Runtime.Serialization.DataContractAttribute()]
public class UserInformation
{

    private bool PasswordOkField;

    /// <summary>
    /// Stays null when validation fails, since only the success branch assigns LastVisit.
    /// </summary>
    private global::System.Nullable<System.DateTime> LastVisitField;

    [System.Runtime.Serialization.DataMemberAttribute()]
    public bool PasswordOk
    {
        get
        {
            return this.PasswordOkField;
        }
        internal set
        {
            this.PasswordOkField = value;
        }
    }

    [System.Runtime.Serialization.DataMemberAttribute()]
    public global::System.Nullable<System.DateTime> LastVisit
    {
        get
        {
            return this.LastVisitField;
        }
        internal set
        {
            this.LastVisitField = value;
        }
    }
}
