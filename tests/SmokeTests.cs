using UnityEngine;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void Runs()
    {
        Host.Reset("Main_Menu");
        Assert.Equal("Main_Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
