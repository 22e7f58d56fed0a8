using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SurvivalTests : EngineTest
{
    [Fact]
    public void WaterWarnedFirstThenThirstFailsTheLevel()
    {
        var ui = Make<UIController>("UIController");
        ui.FailPanel = Hidden();
        var needs = Make<FoodAndWater>();
        needs.water = Make<Image>();
        needs.Food = Make<Image>();
        needs.FuelWarning = Hidden();
        needs.WarningText = Make<Text>();
        needs.TextReason = Make<Text>();
        needs.HungerDec = 0.004f;

        EngineHost.Run(100, 0.1f);
        Assert.False(needs.FuelWarning.activeSelf);
        // At 170 s water is at 0.15 and food at 0.32: both are low, and water is named.
        EngineHost.Run(70, 0.1f);
        Assert.True(needs.FuelWarning.activeSelf);
        Assert.Equal("Water Level Low", needs.WarningText.text);
        Assert.False(ui.FailPanel.activeSelf);
        EngineHost.Run(31, 0.1f);
        Assert.Equal("Died From Thurst", needs.TextReason.text);
        Assert.True(ui.FailPanel.activeSelf);
    }
}
