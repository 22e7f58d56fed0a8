using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void MenuLinksOpenTheirPages()
    {
        Application.companyName = "Castaway Games";
        Application.identifier = "com.castaway.island";
        var menu = Make<Menu_UIController>();
        var policy = Make<PolicyBtnScript>();
        policy.PolicyURL = "https://castaway.example/privacy";

        menu.More();
        Assert.Equal("market://search?q=pub:Castaway Games", EngineHost.OpenedURL);
        menu.RateUs();
        Assert.Equal("market://details?id=com.castaway.island", EngineHost.OpenedURL);
        policy.BtnClicked();
        Assert.Equal("https://castaway.example/privacy", EngineHost.OpenedURL);
    }
}
