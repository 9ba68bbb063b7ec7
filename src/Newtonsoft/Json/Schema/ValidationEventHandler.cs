/*
 * Delegate for handlers receiving schema validation events with their sender.
 */
namespace Newtonsoft.Json.Schema
{
	public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
}
