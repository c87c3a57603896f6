/*
 * Tests UserManagementService against the DataFile that holds its users, in a temporary working
 * folder that Dispose swaps back and deletes. One test covers adding names. The other seeds a user
 * with a known last visit and checks that ValidateUser answers that stored visit and then records
 * the current time.
 */
using System;
using System.IO;
using Xunit;

public class UserManagementServiceTests : IDisposable
{
    readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
    readonly string _previousFolder = Environment.CurrentDirectory;
    readonly UserManagementService _service = new UserManagementService();

    // The service keeps its data file in the working folder; each test gets a new one.
    public UserManagementServiceTests()
    {
        Directory.CreateDirectory(_folder);
        Environment.CurrentDirectory = _folder;
    }

    public void Dispose()
    {
        Environment.CurrentDirectory = _previousFolder;
        Directory.Delete(_folder, true);
    }

    /// <summary>
    /// Uses a separate, freshly loaded DataFile, so the value checked is the one the service saved.
    /// </summary>
    static DateTime? StoredLastVisit(string name)
    {
        var dataFile = new UserManagement.DataFile();
        dataFile.LoadUsers();
        return dataFile.GetUser(name).LastVisit;
    }

    [Fact]
    public void AddUserStoresANewNameOnceAndRefusesAnEmptyOne()
    {
        Assert.Null(_service.AddUser("alice", "secret"));
        Assert.Equal("This name already exists", _service.AddUser("alice", "other"));
        Assert.Equal("Name may not be empty", _service.AddUser("", "secret"));
        Assert.NotNull(StoredLastVisit("alice"));
    }

    [Fact]
    public void ValidateUserAnswersThePreviousVisitAndRecordsThisOne()
    {
        var dataFile = new UserManagement.DataFile();
        dataFile.LoadUsers();
        // The line holds name, password and last visit, separated by tabs.
        dataFile.AddUser(new UserManagement.User("bob\tsecret\t2000-01-02 03:04:05"));

        UserInformation answer = _service.ValidateUser("bob", "secret");
        Assert.True(answer.PasswordOk);
        Assert.Equal(new DateTime(2000, 1, 2, 3, 4, 5), answer.LastVisit);

        DateTime? thisVisit = StoredLastVisit("bob");
        Assert.True(thisVisit > DateTime.Now.AddMinutes(-1));
        // The second validation answers the visit that the first one recorded, so each call
        // returns the previous visit before overwriting it.
        Assert.Equal(thisVisit, _service.ValidateUser("bob", "secret").LastVisit);

        Assert.False(_service.ValidateUser("bob", "wrong").PasswordOk);
        Assert.False(_service.ValidateUser("nobody", "secret").PasswordOk);
    }
}
