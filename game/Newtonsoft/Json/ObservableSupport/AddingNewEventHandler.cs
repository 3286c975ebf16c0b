/*
 * Handler signature taking a sender and the adding-new event arguments.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public delegate void AddingNewEventHandler (object sender, AddingNewEventArgs e);
}
