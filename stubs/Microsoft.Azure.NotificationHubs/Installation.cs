// Stand-in for Microsoft.Azure.NotificationHubs.Installation: the app only keeps it as JSON in its settings
// (StaticValues.Installation) and reads none of its members.
namespace Microsoft.Azure.NotificationHubs
{
    public class Installation
    {
    }
}
