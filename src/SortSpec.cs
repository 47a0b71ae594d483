/*
 * Holds a three-level column sort as public fields that can be changed freely; it is passed as
 * validation event data and copied into ColumnSortEventArgs. Neither constructor sets isActive, so
 * it starts false.
 */
using System.Windows.Forms;
public sealed class SortSpec : ValidationEventArgs
{
    public bool isActive;
    public ListColumn firstColumn;
    public SortOrder firstOrder;
    public ListColumn secondColumn;
    public SortOrder secondOrder;
    public ListColumn thirdColumn;
    public SortOrder thirdOrder;
    /// <summary>
    /// The four-argument form copies the first column and order into the second level, so the
    /// second key repeats the first.
    /// </summary>
    public SortSpec(ListColumn firstColumn, SortOrder firstOrder, ListColumn thirdColumn, SortOrder thirdOrder)
    {
        this.firstColumn = firstColumn;
        this.firstOrder = firstOrder;
        this.secondColumn = firstColumn;
        this.secondOrder = firstOrder;
        this.thirdColumn = thirdColumn;
        this.thirdOrder = thirdOrder;
    }
    public SortSpec(ListColumn firstColumn, SortOrder firstOrder, ListColumn secondColumn, SortOrder secondOrder, ListColumn thirdColumn, SortOrder thirdOrder)
    {
        this.firstColumn = firstColumn;
        this.firstOrder = firstOrder;
        this.secondColumn = secondColumn;
        this.secondOrder = secondOrder;
        this.thirdColumn = thirdColumn;
        this.thirdOrder = thirdOrder;
    }
}
