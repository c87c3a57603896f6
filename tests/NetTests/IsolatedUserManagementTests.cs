/*
 * Checks that users saved by one DataFile in isolated storage are found and validated by a second,
 * freshly loaded DataFile, and that AddUser throws on a duplicate or empty name.
 */
using System;
using System.IO.IsolatedStorage;
using UserManagement;
using Xunit;

public class IsolatedUserManagementTests : IDisposable
{
    // The data file that 007's DataFile keeps in the application's isolated storage.
    const string DATA_FILE_NAME = "ThumbnailsData.2.txt";

    public IsolatedUserManagementTests()
    {
        // Calling Dispose here deletes any data file left by an earlier run, so each test starts
        // with no users.
        Dispose();
    }

    public void Dispose()
    {
        using (IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication())
        {
            if (isf.FileExists(DATA_FILE_NAME))
            {
                isf.DeleteFile(DATA_FILE_NAME);
            }
        }
    }

    [Fact]
    public void UsersAddedThroughOneDataFileAreValidatedByTheNext()
    {
        var first = new DataFile();
        first.LoadUsers();
        var carol = new User { Name = "carol", Password = "secret" };
        carol.SetLastVisit();
        first.AddUser(carol);
        // The duplicate is refused on its name alone, with no password set.
        Assert.Equal("This name already exists", Assert.Throws<Exception>(() => first.AddUser(new User { Name = "carol" })).Message);
        Assert.Equal("Name may not be empty", Assert.Throws<Exception>(() => first.AddUser(new User())).Message);

        var second = new DataFile();
        second.LoadUsers();
        Assert.True(second.ValidateUser(new User { Name = "carol", Password = "secret" }));
        Assert.False(second.ValidateUser(new User { Name = "carol", Password = "wrong" }));
        Assert.NotNull(second.GetUser("carol").LastVisit);
    }
}
