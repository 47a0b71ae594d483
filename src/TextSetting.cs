/// <summary>
/// A setting that holds one string value, which stays null until SetText is called.
/// </summary>
public sealed class TextSetting : SettingBase {
    private string text_;

    public TextSetting() {}

    public string GetText() {
        return text_;
    }

    public void SetText(string value) {
        text_ = value;
    }
}
