/// <summary>
/// Carries no data or behaviour beyond its public parameterless constructor.
/// </summary>
public class ItemTypeInfo
{

	 	
	public ItemTypeInfo()
	{
	}
	
}
