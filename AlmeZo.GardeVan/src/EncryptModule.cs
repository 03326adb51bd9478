/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace AlmeZo.GardeVan
{
	public class EncryptModule 
	{
		public EncryptModule()
		{
		}
	}	
}
