using Dict;
using System.Drawing;

/// <summary>
/// Holds the font name and text colour used to display one Unihan block.
/// </summary>
public sealed class TextStyle2 {

    #region Private Fields

    private UnihanBlock unihanBlock;
    
    private string fontName;
    
    private Color foreColor;
    
    #endregion

    #region Public Constructor
    /// <summary>
    /// Create a new instance of the TextStyle2 class.
    /// </summary>
    /// <param name="unihanBlock">A Dict.UnihanBlock value.</param>
    /// <param name="fontName">A string value that represents the name of the font.</param>
    /// <param name="foreColor">A ForeColor value.</param>
    public TextStyle2(UnihanBlock unihanBlock, string fontName, Color foreColor) {
        SetUnihanBlock(unihanBlock);
        SetFontName(fontName);
        SetColor(foreColor);
    }

    /// <summary>
    /// Create a new instance of the TextStyle2 class.
    /// </summary>
    private TextStyle2() {
        // Falls back to the system default font and window text colour; the block stays null.
        SetFontName(SystemFonts.DefaultFont.Name);
        SetColor(SystemColors.WindowText);
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Gets a Dict.UnihanBlock value.
    /// </summary>
    public UnihanBlock GetUnihanBlock() {
        return this.unihanBlock;
    }

    private void SetUnihanBlock(UnihanBlock value) {
        this.unihanBlock = value;
    }

    /// <summary>
    /// Gets a string value that represents the name of the font.
    /// </summary>
    public string GetFontName() {
        return this.fontName;
    }

    /// <summary>
    /// Sets a string value that represents the name of the font.
    /// </summary>
    public void SetFontName(string value) {
        this.fontName = value;
    }

    /// <summary>
    /// Gets a Color value.
    /// </summary>
    public Color GetColor() {
        return this.foreColor;
    }

    /// <summary>
    /// Sets a Color value.
    /// </summary>
    public void SetColor(Color value) {
        this.foreColor = value;
    }
    #endregion
}
