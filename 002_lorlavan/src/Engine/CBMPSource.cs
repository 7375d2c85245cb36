/*
 * Holds fields for a bitmap's data length, stride, pixel size, resolution and pixel format, but
 * Init stores nothing into them. CloneBms returns mOriginalBitmapSource and ignores newRgbData,
 * GetRgbData returns null, and pDataLength reads 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace lorlavan.src.Engine
{
    public class CBMPSource
    {
        private BitmapSource mOriginalBitmapSource;
        private int mDataLength;
        private int mStride;
        private int mPixelHeight;
        private int mPixelWidth;
        private Double mDpiX;
        private Double mDpiY;
        private PixelFormat mPixelFormat;

        public int pDataLength { get { return mDataLength; } }

        public void Init(BitmapSource bitmapSource)
        {
        }

        public BitmapSource CloneBms(byte[] newRgbData)
        {
            return mOriginalBitmapSource;
        }

        public byte[] GetRgbData()
        {
            return null;
        }
    }
}
