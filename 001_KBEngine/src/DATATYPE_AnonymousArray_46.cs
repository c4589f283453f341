/*
 * Declares a DATATYPE_BASE subclass that adds no members of its own.
 */
namespace KBEngine
{
	public class DATATYPE_AnonymousArray_46 : DATATYPE_BASE
	{
	}
}
