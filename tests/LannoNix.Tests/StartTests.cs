using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LannoNix.Tests
{
    [Collection("window")]
    public class StartTests : Ui
    {
        public StartTests(StubFixture stub) : base(stub) { }

        [Fact]
        public void Window_opens_with_its_grids_and_controls()
        {
            Assert.True(Form.Visible);
            // These counts pin the designer layout. Adding or removing a column fails here.
            Assert.Equal(27, Grid("stockDataGridView").Columns.Count);
            Assert.Equal(10, Grid("outstandingDataGridView").Columns.Count);
            Assert.Equal(7, Grid("dayDataGridView").Columns.Count);
            Assert.Equal(6, Grid("autoDataGridView").Columns.Count);
            Assert.Equal("00:지정가", Text("optionBuyComboBox"));
            Assert.Equal("00:지정가", Text("optionSellComboBox"));
            Assert.True(Get<Timer>("blinkTimer").Enabled);
            Assert.NotNull(Api);
        }

        [Fact]
        public void Saved_settings_are_loaded_by_the_next_window()
        {
            try
            {
                Select("optionSellComboBox", "03");
                Get<NumericUpDown>("buyHogaNumericUpDown").Value = -2;
                Get<NumericUpDown>("maxBuyCountNumericUpDown").Value = 7;
                Get<CheckBox>("delaySellCheckBox").Checked = true;
                Get<NumericUpDown>("timeSellNumericUpDown").Value = 45;
                Get<CheckBox>("reBuyCheckBox").Checked = true;
                Get<Button>("saveButton").PerformClick();

                // The config file is read when the form is built, so a fresh form shows what was
                // saved.
                using (var next = new MainForm())
                {
                    // The controls are private fields, so renaming one breaks this lookup.
                    var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                    T control<T>(string name) => (T)typeof(MainForm).GetField(name, flags).GetValue(next);
                    Assert.Equal("03:시장가", control<ComboBox>("optionSellComboBox").Text);
                    // The buy box was never touched, so it must keep its default and not take the
                    // sell choice.
                    Assert.Equal("00:지정가", control<ComboBox>("optionBuyComboBox").Text);
                    Assert.Equal(-2, control<NumericUpDown>("buyHogaNumericUpDown").Value);
                    Assert.Equal(7, control<NumericUpDown>("maxBuyCountNumericUpDown").Value);
                    Assert.True(control<CheckBox>("delaySellCheckBox").Checked);
                    Assert.Equal(45, control<NumericUpDown>("timeSellNumericUpDown").Value);
                    Assert.True(control<CheckBox>("reBuyCheckBox").Checked);
                }
            }
            finally
            {
                // Runs even when an assertion fails, so later windows start from the defaults
                // again.
                File.Delete(Constants.CONFIG_FILE_PATH);
            }
        }
    }
}
