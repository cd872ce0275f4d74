// Stand-in for the IronSource SDK for Unity: IronSourceConfig, settings of the SDK.
public class IronSourceConfig
{
	static readonly IronSourceConfig instance = new IronSourceConfig();

	IronSourceConfig() { }

	public static IronSourceConfig Instance { get { return instance; } }

	public void setClientSideCallbacks(bool status) { }
}
