/*
 * Rotates or flips images so their pixels match the EXIF Orientation tag (0x0112), and by default
 * removes that tag afterwards. The file-path overloads load a Bitmap, hand it to the Image
 * overload, and save it to the target only when a transform was applied. The overloads without a
 * flag pass true for updating EXIF data. Cancellation is checked just before rotating and just
 * before saving.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;

namespace LifeBookCreator.Common.Media.Helper
{
	public static class ImageHelper
	{
		/// <summary>
		/// Maps EXIF orientation values 1–8 to the matching GDI+ transform; for example, 6 gives
		/// Rotate90FlipNone. Any other value, including 0, returns no transform.
		/// </summary>
		public static RotateFlipType GetRotateFlipTypeByExifOrientationData(int orientation)
		{
			switch (orientation)
			{
				case 1:
					return RotateFlipType.RotateNoneFlipNone;
				case 2:
					return RotateFlipType.RotateNoneFlipX;
				case 3:
					return RotateFlipType.Rotate180FlipNone;
				case 4:
					return RotateFlipType.Rotate180FlipX;
				case 5:
					return RotateFlipType.Rotate90FlipX;
				case 6:
					return RotateFlipType.Rotate90FlipNone;
				case 7:
					return RotateFlipType.Rotate270FlipX;
				case 8:
					return RotateFlipType.Rotate270FlipNone;
			}
			return RotateFlipType.RotateNoneFlipNone;
		}

		public static RotateFlipType RotateImageByExifOrientationData(string sourceFilePath, string targetFilePath, CancellationToken token)
		{
#pragma warning disable IDE0022 // Statement body expected
			return RotateImageByExifOrientationData(sourceFilePath, targetFilePath, token, true);
#pragma warning restore IDE0022 // Statement body expected
		}
		
		public static RotateFlipType RotateImageByExifOrientationData(string sourceFilePath, string targetFilePath, CancellationToken token, bool updateExifData)
		{
			// Every exception, cancellation included, is swallowed and returned as
			// RotateNoneFlipNone, so callers can't tell a failure from an image that needed no
			// change.
			try	
			{
				RotateFlipType orientation;
				using(var bmp = new Bitmap(sourceFilePath))
				{
					orientation = RotateImageByExifOrientationData(bmp, token, updateExifData);
					// If no transform was needed, nothing is written to targetFilePath.
					if(orientation != RotateFlipType.RotateNoneFlipNone)
					{
						token.ThrowIfCancellationRequested();
						bmp.Save(targetFilePath);
					}
				}

				return orientation;
			}
			catch(Exception){}
			return RotateFlipType.RotateNoneFlipNone;
		}

		public static RotateFlipType RotateImageByExifOrientationData(Image img, CancellationToken token)
		{
#pragma warning disable IDE0022 // Statement body expected
			return RotateImageByExifOrientationData(img, token, true);
#pragma warning restore IDE0022 // Statement body expected
		}
		
		public static RotateFlipType RotateImageByExifOrientationData(Image img, CancellationToken token, bool updateExifData)
		{
			RotateFlipType orientation = RotateFlipType.RotateNoneFlipNone;

			if(img.PropertyIdList.Contains(0x0112))
			{
				// Only the first byte of the tag value is read.
				orientation = GetRotateFlipTypeByExifOrientationData(img.GetPropertyItem(0x0112).Value[0]);
				if(orientation != RotateFlipType.RotateNoneFlipNone)
				{
					token.ThrowIfCancellationRequested();
					img.RotateFlip(orientation);
					// Removing the tag after rotating stops the stored orientation from describing
					// pixels that are already upright.
					if(updateExifData)
						img.RemovePropertyItem(0x0112);
				}
			}
			return orientation;
		}
	}
}
