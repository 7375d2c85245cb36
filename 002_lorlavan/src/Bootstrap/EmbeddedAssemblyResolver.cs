using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Bootstrap
{
	/// <summary>
	/// Supplies libraries embedded as manifest resources of this assembly, matching each request by
	/// the assembly's short name.
	/// </summary>
	internal class EmbeddedAssemblyResolver
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Register()
		{
			// Register is called from both Program's static constructor and Main, so this flag
			// makes sure the handler is attached only once.
			bool flag = !EmbeddedAssemblyResolver.registered;
			if (flag)
			{
				EmbeddedAssemblyResolver.registered = true;
				// No reference is stored because the event subscription keeps the instance alive.
				new EmbeddedAssemblyResolver();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public EmbeddedAssemblyResolver()
		{
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.AssemblyResolve += this.OnAssemblyResolve;
		}

		static EmbeddedAssemblyResolver()
		{
			eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eZYQO1TMi();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			bool flag = this.loadedAssemblies == null;
			if (flag)
			{
				this.loadedAssemblies = new Hashtable();
			}
			// Only the part before the first comma is compared, so requests that differ only in
			// version, culture or key token share one cache entry.
			bool flag2 = this.loadedAssemblies[this.GetShortName(args.Name.Trim())] == null;
			if (flag2)
			{
				try
				{
					RSACryptoServiceProvider.UseMachineKeyStore = true;
					MD5CryptoServiceProvider md5CryptoServiceProvider = new MD5CryptoServiceProvider();
					byte[] bytes = Encoding.Unicode.GetBytes(this.GetShortName(args.Name.Trim()));
					// The resource name is a fixed prefix plus the Base64 MD5 of the UTF-16 short
					// name. If an embedded library is renamed, its resource must be renamed to
					// match.
					string str = eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eF0YZf0gO(22430) + Convert.ToBase64String(md5CryptoServiceProvider.ComputeHash(bytes));
					Stream manifestResourceStream = typeof(EmbeddedAssemblyResolver).Assembly.GetManifestResourceStream(str);
					// When no resource matches, the cache is left unchanged and the method returns
					// null.
					bool flag3 = manifestResourceStream != null;
					if (flag3)
					{
						try
						{
							BinaryReader binaryReader = new BinaryReader(manifestResourceStream);
							binaryReader.BaseStream.Position = 0L;
							byte[] buffer = new byte[manifestResourceStream.Length];
							binaryReader.Read(buffer, 0, buffer.Length);
							binaryReader.Close();
							Assembly assembly = Assembly.Load(buffer);
							// The entry is keyed by the loaded assembly's own short name. If that
							// differs from the requested name, the lookup below misses and null is
							// returned. Hashtable.Add throws on a duplicate key, and the empty
							// catch swallows it.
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
			string text = "";
			string text2 = "";
			Assembly assembly2 = null;
			try
			{
				text = args.Name.Trim();
				text2 = this.GetShortName(text);
				// A null return tells the runtime that this handler could not resolve the request.
				bool flag4 = this.loadedAssemblies[text2] != null;
				if (flag4)
				{
					assembly2 = (Assembly)this.loadedAssemblies[text2];
				}
			}
			catch
			{
			}
			return assembly2;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string GetShortName(string fullName)
		{
			string text = fullName.Trim();
			int num = text.IndexOf(',');
			bool flag = num >= 0;
			if (flag)
			{
				text = text.Substring(0, num);
			}
			return text;
		}

		private Hashtable loadedAssemblies;

		private static bool registered;
	}
}
