/// <summary>
/// Holds no fields or methods; it has only a public parameterless constructor.
/// </summary>
public class ItemInfo
{

	 	
	public ItemInfo()
	{
	}
	
}
