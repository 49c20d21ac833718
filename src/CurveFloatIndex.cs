/*
 * Plain value pair of a property id and a float index, both ints.
 */
namespace Editor
{
    public struct CurveFloatIndex
	{
		public int propertyId;
		public int floatIndex;

	}//
}
