/*
 * Loads assemblies that the runtime cannot find from resources embedded in this assembly. Register
 * attaches one instance to AssemblyResolve. After that, each failed lookup reaches
 * OnAssemblyResolve, which reduces the name to its short form, hashes it into a resource name,
 * loads that resource's bytes and caches the assembly by short name.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Bootstrap
{
	internal class EmbeddedAssemblyResolver
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Register()
		{
			// The static flag means repeated calls, such as those from Program's static
			// constructor and Main, attach only one handler.
			if (!EmbeddedAssemblyResolver.registered)
			{
				EmbeddedAssemblyResolver.registered = true;
				new EmbeddedAssemblyResolver();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public EmbeddedAssemblyResolver()
		{
			AppDomain.CurrentDomain.AssemblyResolve += this.OnAssemblyResolve;
		}

		static EmbeddedAssemblyResolver()
		{
			eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eZYQO1TMi();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			if (this.loadedAssemblies == null)
			{
				this.loadedAssemblies = new Hashtable();
			}
			// Only a cache miss reads resources. A missing resource or a failed load leaves no
			// cache entry, so the method returns null and a later request retries.
			if (this.loadedAssemblies[this.GetShortName(args.Name.Trim())] == null)
			{
				try
				{
					RSACryptoServiceProvider.UseMachineKeyStore = true;
					MD5CryptoServiceProvider md5CryptoServiceProvider = new MD5CryptoServiceProvider();
					byte[] bytes = Encoding.Unicode.GetBytes(this.GetShortName(args.Name.Trim()));
					string str = eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(22430) + Convert.ToBase64String(md5CryptoServiceProvider.ComputeHash(bytes));
					Stream manifestResourceStream = typeof(EmbeddedAssemblyResolver).Assembly.GetManifestResourceStream(str);
					if (manifestResourceStream != null)
					{
						try
						{
							BinaryReader binaryReader = new BinaryReader(manifestResourceStream);
							binaryReader.BaseStream.Position = 0L;
							byte[] buffer = new byte[manifestResourceStream.Length];
							binaryReader.Read(buffer, 0, buffer.Length);
							binaryReader.Close();
							Assembly assembly = Assembly.Load(buffer);
							// The key is the loaded assembly's own short name. If it differs from
							// the requested one, the lookup below misses and null is returned.
							this.loadedAssemblies.Add(this.GetShortName(assembly.FullName.Trim()), assembly);
						}
						catch
						{
						}
					}
				}
				catch (Exception)
				{
				}
			}
			string requestedName = "";
			string shortName = "";
			Assembly resolved = null;
			try
			{
				requestedName = args.Name.Trim();
				shortName = this.GetShortName(requestedName);
				if (this.loadedAssemblies[shortName] != null)
				{
					resolved = (Assembly)this.loadedAssemblies[shortName];
				}
			}
			catch
			{
			}
			return resolved;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string GetShortName(string fullName)
		{
			string shortName = fullName.Trim();
			int commaIndex = shortName.IndexOf(',');
			if (commaIndex >= 0)
			{
				shortName = shortName.Substring(0, commaIndex);
			}
			return shortName;
		}

		private Hashtable loadedAssemblies;

		private static bool registered;
	}
}
