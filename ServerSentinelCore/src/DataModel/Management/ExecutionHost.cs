namespace Cysaren.DataModel.Management
{
	using System;
	using System.Collections;
	using System.Reflection;

	internal sealed class ExecutionHost
	{
		/// <summary>
		/// hashtable: Key= assemblyfullname, value=assembly
		/// data already as loaded assemblies
		/// </summary>
		Hashtable assemblies;
	

		public ExecutionHost()
		{
			assemblies=new Hashtable();
			AppDomain.CurrentDomain.TypeResolve+=new ResolveEventHandler(OnCurrentDomainTypeResolve);
		}

		/// <summary>
		/// called whe domain tries to resolve a type by assemblyname. CHeck here
		/// if the assembly is known already 
		/// </summary>
		private Assembly OnCurrentDomainTypeResolve(object pSender, ResolveEventArgs pArgs)
		{
			Assembly toReturn=null;

            if(assemblies.ContainsKey(pArgs.Name))
            {
                toReturn=(Assembly) assemblies[pArgs.Name];
            }
				
			return toReturn;
		}

		/// <summary>
		/// Adds the pFullTypename , pAssembly combination in the dictionary.
		/// </summary>
		/// <param name="pFullTypeName">the full name of the type</param>
		/// <param name="pAssembly">the assembly</param>
		public void AddAssembly(string pFullTypeName, Assembly pAssembly)
		{
			if(assemblies.Contains(pFullTypeName))
			{
                assemblies.Remove(pFullTypeName);
			}

            assemblies.Add(pFullTypeName, pAssembly);
		}

		/// <summary>
		/// Creates an instance of the type with the typename given, using the assembly loaded, so
		/// not necessary to add assemblies to the host before using this method.
		/// </summary>
		/// <param name="pTypeFullName">Fullname of the type</param>
		/// <returns>the instance or null if creation failed.</returns>
		public static T CreateInstance<T>(string pTypeFullName)
			where T : class
		{
            Type typeToCreate = Type.GetType(pTypeFullName, true, false);
			return typeToCreate.Assembly.CreateInstance(pTypeFullName) as T;
		}
	}
}
