/*
 * Lets NHibernate store PatternBase values as a composite of three properties (Pattern, Type,
 * Active) plus a discriminator. On load, CreateInstance compares the discriminator with the short
 * type names of RegexPattern and WildcardPattern to choose the concrete class, then assigns the
 * loaded values. DeepCopy builds a new instance of the same runtime type, because the type is
 * declared mutable and needs independent copies.
 */
#region Using Directives

using System.Collections.Generic;
using System.Globalization;

using Cysaren.ExtensionMethods;

using NHibernate.UserTypes;
#endregion

namespace Cysaren.ServerSentinel.Core.Text.PatternMatching
{
	public class PatternUserType : CompositeUserTypeBase<PatternBase>
	{
		#region Properties

		public override bool IsMutable { get { return true; } }
		#endregion


		#region Constructors

		public PatternUserType()
		{
			// The same selector expressions serve as the dictionary keys that CreateInstance reads
			// back.
			MapProperty(pPattern => pPattern.Pattern);
			MapProperty(pPattern => (object)pPattern.Type);
			MapProperty(pPattern => (object)pPattern.Active);

			AddDiscriminator();
		}
		#endregion


		#region Overrides

		protected override PatternBase CreateInstance(IDictionary<System.Reflection.PropertyInfo, object> pPropertyValues, string pDiscriminator)
		{
			string aPattern		= pPropertyValues.Get<PatternBase>(pPattern => pPattern.Pattern).ToString();
			PatternType aType	= (PatternType)pPropertyValues.Get<PatternBase>(pPattern => (object)pPattern.Type);
			bool aActive		= (bool)pPropertyValues.Get<PatternBase>(pPattern => (object)pPattern.Active);

			PatternBase aResult;

			// A discriminator of "RegexPattern" yields a RegexPattern; any name other than the two
			// known ones throws ArgumentException.
			if(typeof(RegexPattern).Name.Equals(pDiscriminator))
				aResult = new RegexPattern();
			else if(typeof(WildcardPattern).Name.Equals(pDiscriminator))
				aResult = new WildcardPattern();
			else
				throw new System.ArgumentException( string.Format( CultureInfo.CurrentCulture, Localization.ShouldNeverHappen_InvalidPattern, pDiscriminator ), "pDiscriminator" );

			// Assigning Pattern through its setter runs OnPatternChanged, so a RegexPattern gets
			// its compiled regex and match-all flag here.
			aResult.Pattern	= aPattern;
			aResult.Type	= aType;
			aResult.Active	= aActive;

			return aResult;
		}

		protected override PatternBase DeepCopy(PatternBase pValue)
		{
			PatternBase aResult;

			if(pValue is RegexPattern)
				aResult = new RegexPattern();
			else if(pValue is WildcardPattern)
				aResult = new WildcardPattern();
			else
				throw new System.ArgumentException( string.Format( CultureInfo.CurrentCulture, Localization.ShouldNeverHappen_InvalidPattern,  pValue.GetType().FullName), "pValue" );

			// Copying through the setters makes the copy build its own regex instead of sharing
			// the original's.
			aResult.Pattern	= pValue.Pattern;
			aResult.Type	= pValue.Type;
			aResult.Active	= pValue.Active;

			return aResult;
		}
		#endregion
	}
}
