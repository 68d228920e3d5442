/*
 * An image holder whose image can be read and replaced, that reports its size and is disposable
 * with a disposed flag.
 */
using System;
using System.Drawing;

namespace Configurator.Utils.ImageProcessing
{
	public interface IStoredImage : IDisposable
	{
		Image GetImage();
		void SetImage(Image newImage);
		bool IsDisposed { get;}
		Size ImageSize { get;}
	}
}
