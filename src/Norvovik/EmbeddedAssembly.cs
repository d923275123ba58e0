/*
 * Loads an assembly from an embedded manifest resource and caches it by full name for Get. It
 * first loads the raw bytes; if that throws, it writes the bytes to fileName in the temp folder
 * and loads the assembly from that file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using System.Security.Cryptography;

namespace Norvovik;

public class EmbeddedAssembly
{
	private static Dictionary<string, Assembly> dic;

	public static void Load(String embeddedResource, String fileName)
	{
		if (dic == null)
		{
			dic = new Dictionary<string, Assembly>();
		}
		byte[] array = null;
		Assembly assembly = null;
		using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(embeddedResource))
		{
			if (manifestResourceStream == null)
			{
				// A missing resource throws before anything is cached.
				throw new Exception(embeddedResource + " nije pronađen u resursima ili nije instalirana potrebna komponenta.");
			}

			array = new Byte[(int)manifestResourceStream.Length];
			manifestResourceStream.Read(array, 0, (int)manifestResourceStream.Length);
			try
			{
				assembly = Assembly.Load(array);
				dic.Add(assembly.FullName, assembly);
				return;
			}
			catch { }
		}

		bool fileOK = false;
		var fileToLoad = string.Empty;
		using (var sha1 = new SHA1CryptoServiceProvider())
		{
			var SHACalc = BitConverter.ToString(sha1.ComputeHash(array)).Replace("-", string.Empty);
			fileToLoad = System.IO.Path.GetTempPath() + fileName;
			if (File.Exists(fileToLoad))
			{
				var fileData = File.ReadAllBytes(fileToLoad);
				var SHAExist = BitConverter.ToString(sha1.ComputeHash(fileData)).Replace("-", string.Empty);
				// When the hashes match, the file already on disk is reused. A missing file, or
				// one with a different hash, is overwritten with the resource bytes.
				if (SHACalc == SHAExist)
				{
					fileOK = true;
				}
				else
				{
					fileOK = false;
				}
			}
			else
			{
				fileOK = false;
			}
		}

		if (!fileOK)
		{
			File.WriteAllBytes(fileToLoad, array);
		}

		assembly = Assembly.LoadFile(fileToLoad);
		dic.Add(assembly.FullName, assembly);
	}

	public static Assembly Get(string assemblyFullName)
	{
		// Returns null before any Load has run, and for any name that was never loaded.
		if (dic == null || dic.Count == 0)
		{
			return null;
		}
		if (dic.ContainsKey(assemblyFullName))
		{
			return dic[assemblyFullName];
		}
		return null;
	}
}
