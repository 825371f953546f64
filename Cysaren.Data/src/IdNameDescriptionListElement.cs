using System;

namespace Cysaren.Data
{
	/// <summary>
	/// One row of an id / name / description list, as read by <see cref="Utils.getColumn{TKey, TName, TDescription}"/>.
	/// </summary>
	public class IdNameDescriptionListElement<TKey, TName, TDescription>
	{
		public IdNameDescriptionListElement(TKey pId, TName pName, TDescription pDescription)
		{
			Id = pId;
			Name = pName;
			Description = pDescription;
		}

		public TKey Id { get; private set; }

		public TName Name { get; private set; }

		public TDescription Description { get; private set; }

		public override String ToString()
		{
			return Convert.ToString(Name);
		}
	}
}
