/*
 * Declares an empty class whose only member is a parameterless constructor that does nothing.
 */
namespace AssemblyCSharp
{
	public class Name
	{
		public Name ()
		{
		}
	}
}
