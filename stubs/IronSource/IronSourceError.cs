// Stand-in for the IronSource SDK for Unity: IronSourceError, why the SDK could not do what was asked.
public class IronSourceError
{
	readonly int code;

	readonly string description;

	public IronSourceError(int errorCode, string errorDescription)
	{
		code = errorCode;
		description = errorDescription;
	}

	public override string ToString() { return code + " : " + description; }
}
