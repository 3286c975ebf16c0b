/*
 * Member serialization mode, with OptOut as the default at 0.
 */
namespace Newtonsoft.Json
{
	public enum MemberSerialization
	{
		OptOut,
		OptIn
	}
}
