// Stand-in for NHibernate.Mapping.Attributes (not served by NuGet): the enums the project's mapping attributes use.
// A value is written to the hbm.xml as its name in lower case (NoProxy style names as "no-proxy").
namespace NHibernate.Mapping.Attributes
{
	/// <summary>lazy of a many-to-one.</summary>
	public enum Laziness { False, Proxy }

	/// <summary>lazy of a many-to-many.</summary>
	public enum RestrictedLaziness { False, Proxy }

	/// <summary>lazy of a collection.</summary>
	public enum CollectionLazy { True, False, Extra }

	/// <summary>polymorphism of a class.</summary>
	public enum PolymorphismType { Implicit, Explicit }

	/// <summary>optimistic-lock of a class.</summary>
	public enum OptimisticLockMode { None, Version }
}
