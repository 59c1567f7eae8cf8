using System;
using System.IO;
using System.Text;
using SelsaRen.Common.UI;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
	/// <summary>
	/// Provides helper file related operations
	/// </summary>
	public abstract class FileHelper
	{
		/// <summary>
		/// Formats the file path for menu item.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <remarks>Format is "[&amp;][x][ ][FILE NAME]" <c>Example Input: H:\Projects\DataDiff_2010R2_SS2008_3_9\SelsaRen.Diff.Tests.Integration\bin\Debug\testCompare.sqlds</c> <c>Example Output: H:\Projects\DataDiff_2010R2_SS2008_3_9\SelsaRen.Diff.Tests.Integration\bin\Debug\<c>\&amp;</c>testCompare.sqlds</c><p></p></remarks>
		public static string GetFilePathForMenu(string filePath)
		{
			// Fifty characters is the default menu width; paths up to that length are returned
			// unchanged.
			return GetFilePathForMenu(filePath, 50);
		}

		/// <summary>
		/// Formats the file path for menu item.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <param name="index">The index.</param>
		/// <remarks>Format is "[&amp;][x][ ][FILE NAME]" <c>Example Input: X, H:\Projects\DataDiff_2010R2_SS2008_3_9\SelsaRen.Diff.Tests.Integration\bin\Debug\testCompare.sqlds</c> <c>Example Output: <c>&amp;</c>X H:\Projects\DataDiff_2010R2_SS2008_3_9\SelsaRen.Diff.Tests.Integration\bin\Debug\<c>\&amp;</c>testCompare.sqlds</c><p></p></remarks>
		public static string GetFilePathForMenu(int index, string filePath)
		{
			// The leading "&" makes the index the menu accelerator; the prefix counts toward the
			// 50-character limit and, having no backslash, stays with the drive part when the path
			// is split.
			return GetFilePathForMenu("&" + index + " " + filePath);
		}

		/// <summary>
		/// Formats the file path for menu item.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <param name="maxLength">Maximum length.</param>
		/// <returns>if path is longer than maxLength it cuts it to a format with three dots<p></p></returns>
		public static string GetFilePathForMenu(string filePath, int maxLength)
		{
			if (maxLength < 1)
			{
				throw new ArgumentException("Parameter must be greater than 0.", "maxLength");
			}

			if (string.IsNullOrEmpty(filePath))
			{
				return string.Empty;
			}
			else if (filePath.Length <= maxLength)
			{
				return filePath;
			}
			// split the path
			string[] splittedPath = filePath.Split(new char[] { '\\' });
			// A name without backslashes cannot be shortened, so it is returned even if longer
			// than maxLength.
			if (splittedPath.Length <= 1)
			{
				return filePath;
			}

			// build the new file path
			StringBuilder trimmedFilePath = new StringBuilder();
			// The file name is always kept whole, so the result can still exceed maxLength when
			// the name alone is long.
			int filenameLength = splittedPath[splittedPath.Length - 1].Length;
			// add first two parts (drive and first part of path)
			trimmedFilePath.Append(splittedPath[0]);
			trimmedFilePath.Append('\\');

			// Starts at the file name's index so that, if every directory fits, the "..." branch
			// below is skipped.
			int lastPathPart = splittedPath.Length - 1;
			// loop through others
			for (int i = 1; i < splittedPath.Length - 1; i++)
			{
				// Reserves five characters for the "\...\" marker plus the file name; with
				// maxLength 50 and a 20-character name, a directory is taken only while the
				// builder plus its length stays under 25.
				if (trimmedFilePath.Length + splittedPath[i].Length +
					5 /* size of '\xxx\' */ + filenameLength < maxLength)
				{
					trimmedFilePath.Append(splittedPath[i]);
					trimmedFilePath.Append('\\');
				}
				else
				{
					// Records the first directory that did not fit; the tail loop below works
					// backwards down to, but never reaches, this index.
					lastPathPart = i;
					break;
				}
			}
			// add ... if lastPathPart is not the last directory name
			// so we can omit more than one directory name
			if (lastPathPart <= splittedPath.Length - 2)
			{
				// Appended whenever at least one directory was left out, even if the tail loop
				// then restores some of them.
				trimmedFilePath.Append("...\\");

				// if needed append some directories
				for (int i = splittedPath.Length - 2; i > lastPathPart; i--)
				{
					// last directory
					if (trimmedFilePath.Length + splittedPath[i].Length + 1 + filenameLength >= maxLength)
					{
						// Stops at the first directory from the end that does not fit, so the kept
						// tail stays contiguous next to the file name.
						break;
					}
					else
					{
						trimmedFilePath.Append(splittedPath[i]);
						trimmedFilePath.Append('\\');
					}
				}
			}

			// add filename
			trimmedFilePath.Append(splittedPath[splittedPath.Length - 1]);

			return trimmedFilePath.ToString();
		}

		/// <summary>
		/// Encodes the name of the file to a valid file path string
		/// </summary>
		/// <param name="fileName">the file path to encode</param>
		/// <returns>encoded string</returns>
		public static string EncodeFileName(string fileName)
		{
			// A null name makes the StringBuilder start empty, so null yields an empty string
			// rather than an exception.
			StringBuilder s = new StringBuilder(fileName);
			s.Replace(":", "-");
			s.Replace(">", "}");
			s.Replace("<", "{");
			// Character 34 is the double quote; each reserved path character is mapped to a fixed
			// substitute, so distinct names can encode to the same result.
			s.Replace(Convert.ToChar(34).ToString(), "'");
			s.Replace("\\", "@");
			s.Replace("/", "&");
			s.Replace("|", "^");
			s.Replace("*", "%");
			s.Replace("?", ";");
			return s.ToString();
		}

		/// <summary>
		/// Creates the directory.
		/// </summary>
		/// <param name="path">The directory path.</param>
		public static void CreateDirectory(string path)
		{
		    Exception queryException = null;
            
		    try
            {
                // Directory.CreateDirectory also creates missing parent folders and does nothing
                // for an existing folder.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
		    }
		    catch (ArgumentException ae)
		    {
		        queryException = ae;
		    }
            catch (DirectoryNotFoundException dnfe)
		    {
		        queryException = dnfe;
		    }
		    catch (PathTooLongException ptle)
		    {
		        queryException = ptle;
		    }
		    catch (IOException ioe)
		    {
		        queryException = ioe;
		    }
		    catch (UnauthorizedAccessException uae)
		    {
		        queryException = uae;
		    }
		    catch (System.Security.SecurityException se)
		    {
		        queryException = se;
		    }
		    catch (NotSupportedException nse)
		    {
		        queryException = nse;
		    }

            // Rethrowing the stored exception this way resets its stack trace to this line;
            // exception types not caught above propagate unchanged.
            if (queryException != null)
            {
                throw queryException;
            }
		}
	}
}
