/*
 * Carries a three-level column sort as event data, with a column and a direction for each of the
 * first, second and third keys. The values are fixed at construction, either passed one by one or
 * copied from a SortSpec's public fields. They are read back only through the getters.
 */
using System;
using System.Windows.Forms;
public sealed class ColumnSortEventArgs : EventArgs
{
    private ListColumn firstColumn;
    private SortOrder firstOrder;
    private ListColumn secondColumn;
    private SortOrder secondOrder;
    private ListColumn thirdColumn;
    private SortOrder thirdOrder;
    public ColumnSortEventArgs(ListColumn firstColumn, SortOrder firstOrder, ListColumn secondColumn, SortOrder secondOrder, ListColumn thirdColumn, SortOrder thirdOrder)
    {
        this.firstColumn = firstColumn;
        this.firstOrder = firstOrder;
        this.secondColumn = secondColumn;
        this.secondOrder = secondOrder;
        this.thirdColumn = thirdColumn;
        this.thirdOrder = thirdOrder;
    }
    /// <summary>
    /// Copies all six fields from the spec at this moment, so later changes to the spec's public
    /// fields do not reach this object, and the spec's isActive flag is not carried over.
    /// </summary>
    public ColumnSortEventArgs(SortSpec spec)
    {
        this.firstColumn = spec.firstColumn;
        this.firstOrder = spec.firstOrder;
        this.secondColumn = spec.secondColumn;
        this.secondOrder = spec.secondOrder;
        this.thirdColumn = spec.thirdColumn;
        this.thirdOrder = spec.thirdOrder;
    }
    public ListColumn GetFirstColumn()
    {
        return this.firstColumn;
    }
    public SortOrder GetFirstOrder()
    {
        return this.firstOrder;
    }
    public ListColumn GetSecondColumn()
    {
        return this.secondColumn;
    }
    public SortOrder GetSecondOrder()
    {
        return this.secondOrder;
    }
    public ListColumn GetThirdColumn()
    {
        return this.thirdColumn;
    }
    public SortOrder GetThirdOrder()
    {
        return this.thirdOrder;
    }
}
