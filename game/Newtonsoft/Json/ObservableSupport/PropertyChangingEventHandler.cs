/*
 * Handler signature taking a sender and property-changing arguments.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public delegate void PropertyChangingEventHandler (object sender, PropertyChangingEventArgs e);
}
