/// <summary>
/// Holds a server reply's success flag, device count and error text, all stored as strings.
/// </summary>
public class ReceivedInformation
{
	public string isSuccess;
	public string avilibleDeviceCount;
	public string errorInformation;
}
