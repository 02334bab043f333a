/*
 * Loads a raster image as a grayscale bitmap and draws it onto a GDI bed view, caching the rotated
 * and scaled copy between draws.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;

namespace Repetrel
{
	[Serializable()]
	public class HyBitmapActionObject : ActionObject
	{
		public HyBitmapActionObject()
		{
			actionType = ActionType.HyBitmap;
		}
		public override ActionObject Clone()
		{
			HyBitmapActionObject newObject = new HyBitmapActionObject();
			PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			foreach (var item in properties)
			{
				string paraname = item.Name;
				object value = this.GetType().GetProperty(paraname).GetValue(this);
				PropertyInfo _property = (newObject.GetType()).GetProperty(paraname);
				if (!(_property == null || !_property.CanWrite))
					newObject.GetType().GetProperty(paraname).SetValue(newObject, value);
			}
			newObject.actionType = this.actionType;
			return newObject;
		}
		public override bool LoadFile(string filename, bool IsReload = false)
		{
			base.LoadFile(filename);
			Bitmap image = null;
			// The extension check ignores case. .HYBMP, .PDF and any unlisted extension leave
			// image null, so the method returns false.
			switch (Path.GetExtension(filename).ToUpper())
			{
				case ".BMP":
				case ".GIF":
				case ".PNG":
				case ".JPG":
					image = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(filename);
					break;
				case ".HYBMP":
					break;
				case ".PDF":
					break;
			}
			if (image == null) return false;
			var gray = MakeGrayscale(image);
			// The source is disposed once the grayscale copy exists, and any previous working
			// bitmap is disposed before it is replaced.
			image.Dispose();
			if (gray == null)
				return false;
			if (workingBitMap != null)
				workingBitMap.Dispose();
			workingBitMap = gray;
			updateBitmap();

			return true;
		}
		public override void ReloadFile()
		{
			LoadFile(FULLFILENAME, true);
			base.ReloadFile();
		}

		/// <summary>
		/// These hold the last rotation and scales used to build DrawBitmap. Because they start at
		/// 0, 1 and 1, an unrotated, unscaled first draw reuses the existing DrawBitmap.
		/// </summary>
		private float prevAngle = 0;
		private float prevScaleX = 1;
		private float prevScaleY = 1;
		private float dx = 0;
		private float dy = 0;
		private float dpmm = 0;
		public override void Add2DVectorsToGDI(Graphics g, PointF topleft, float bedWidth, float bedHeight, float hRate, float vRate, bool IsGray, bool IsInvert)
		{
			float dpmm = DPmm;
			if (DrawBitmap == null) return;
			if (prevAngle != rotationZ || prevScaleX != scaleX || prevScaleY != scaleY)
			{
				DrawBitmap = rotateScaleBitmap(workingBitMap, rotationZ, scaleX, scaleY);
				prevAngle = rotationZ;
				prevScaleX = scaleX;
				prevScaleY = scaleY;
				// These offsets keep the transformed image centred on the original. Example: a 200
				// px wide image that becomes 280 px wide at 10 px/mm gives dx = -40 px, which is
				// -4 mm.
				dx = (workingBitMap.Width - DrawBitmap.Width) / 2f;
				dy = (workingBitMap.Height - DrawBitmap.Height) / 2f;
				dx /= dpmm;
				dy /= dpmm;
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			// The bounds are in millimetres, come from the unrotated working bitmap, and are
			// recomputed only when the resolution changes.
			if (this.dpmm != DPmm)
			{
				XMin = 0;
				YMin = 0;
				XMax = workingBitMap.Width / dpmm;
				YMax = workingBitMap.Height / dpmm;
				this.dpmm = DPmm;
			}
			RectangleF r = new RectangleF();
			r.Width = (DrawBitmap.Width / dpmm) * hRate;
			r.Height = (DrawBitmap.Height / dpmm) * vRate;
			r.X = (xOffset+dx) * hRate + topleft.X;
			// Y is flipped because GDI grows downward: the top is the bed height minus the offset,
			// the image height in mm and dy, then scaled by vRate.
			r.Y = (bedHeight - yOffset - DrawBitmap.Height/ dpmm - dy) * vRate + topleft.Y;

			if (IsGray)
			{
				if(IsInvert)
				{
					// Inverting a clone leaves the cached DrawBitmap unchanged for later draws.
					Bitmap img = (Bitmap)DrawBitmap.Clone();
					InvertGreyScale(img);
					g.DrawImage(img, r);
					img.Dispose();
				}
				else
					g.DrawImage(DrawBitmap, r);
			}
			else
			{
				g.DrawImage(DrawBitmap, r);
			}
		}
	}
}
