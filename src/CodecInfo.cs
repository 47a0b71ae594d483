// The same compression codes as TypeCodes, under the name SparseValueTable reads them.
public class CodecInfo : TypeCodes
{
}
