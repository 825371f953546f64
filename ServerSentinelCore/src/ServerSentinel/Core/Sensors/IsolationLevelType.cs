using System.Data;
using NHibernate.Type;

namespace Cysaren.ServerSentinel.Core.Sensors {

	/// <summary>
	///   <see cref="EnumStringType"/>
	///   for persisting <see cref="IsolationLevel"/> objects.
	/// </summary>
	public class IsolationLevelType : EnumStringType {

		/// <summary>
		///   Initializes a new instance of the <see cref="IsolationLevelType"/> class.
		/// </summary>
		public IsolationLevelType()
			: base(typeof (IsolationLevel), 16) {
		}
	}
}
