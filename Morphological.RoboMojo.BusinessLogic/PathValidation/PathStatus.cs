namespace Morphological.RoboMojo.BusinessLogic.PathValidation
{
	using System.Drawing;
	using System;
	using System.IO;

	/// <summary>
	/// possible states of a path after validation.
	/// </summary>
	public enum PathStatus
	{
		/// <summary>
		/// A everything is okay value
		/// </summary>
		Ok,

		/// <summary>
		/// Unable to get the directory resource
		/// </summary>
		Invalid,

		/// <summary>
		/// The input value was wrong.
		/// </summary>
		ArgumentException,

		/// <summary>
		/// ex critical error.
		/// </summary>
		Exception
	}

	/// <summary>
	/// trifling validator of path
	/// </summary>
	public static class PathValidator
	{
		/// <summary>
		/// return a PathStatus from input
		/// </summary>
		/// <param name="path">input value</param>
		/// <returns>PathStatus</returns>
		public static PathStatus ValidatePath(string path)
		{
			// Every outcome maps to a status; no exception reaches the caller.
			try
			{
				DirectoryInfo directory = new DirectoryInfo(path);
				// Exists is false for a missing directory, for a path that names a file, or when
				// access is denied, so all give Invalid.
				if (directory.Exists)
				{
					return PathStatus.Ok;
				}
				else
				{
					return PathStatus.Invalid;
				}
			}
			catch (ArgumentException)
			{
				return PathStatus.ArgumentException;
			}
			catch (Exception)
			{
				// A null path lands here, since ArgumentNullException is an ArgumentException,
				// only when that branch is missed; other failures such as too-long paths come
				// here.
				return PathStatus.Exception;
			}
		}

		/// <summary>
		/// return a Color from input
		/// </summary>
		/// <param name="pathStatus">input value</param>
		/// <returns>Color</returns>
		public static Color GetAppropriateColour(PathStatus pathStatus)
		{
			switch (pathStatus)
			{
				case PathStatus.Ok:
					return Colours.Ok;
				case PathStatus.Invalid:
					return Colours.Invalid;
				case PathStatus.Exception:
					return Colours.Exception;
				case PathStatus.ArgumentException:
					return Colours.ArgumentException;
			}

			// Reached only for values outside the enum, for example a cast integer.
			return Colours.NotSet;
		}
	}
}
