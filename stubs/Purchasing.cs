// Stand-in for Unity IAP (billing): the store's listing only; nothing is bought or granted.
namespace UnityEngine.Purchasing
{
	/// <summary>A listed product.</summary>
	public class Product
	{
		public ProductDefinition	definition;
		public ProductMetadata		metadata;
	}

	/// <summary>A product's id.</summary>
	public class ProductDefinition
	{
		public string	id;
	}

	/// <summary>A product's texts.</summary>
	public class ProductMetadata
	{
		public string	localizedDescription;
	}
}
