/*
 * Maps Bluetooth class-of-device major and minor numbers to images held in two embedded resource
 * sets, one small and one large. CODImageIndex turns a major/minor pair into a position in
 * cod_images. The other COD methods use that position to pick a resource name and load it as an
 * Image, Bitmap or Icon. LoadCODImages fills an ImageList in the same order, so list positions
 * match those indices.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BlueCiuccNET
{
	public sealed class CDeviceResx
	{
		private static ResourceManager res_small = null;
		private static ResourceManager res_large = null;
		/// <summary>
		/// Resource names in index order: 0 is the fallback, then computer 1–7, phone 8–12,
		/// audio/video 13–30, peripheral 31–35, imaging 36–39 and LAN 40. CODImageIndex returns
		/// positions in this array, so reordering it means changing that method too.
		/// </summary>
		private static string[] cod_images = new string[] { "COD", "COD_COMPUTER_MINOR_UNCLASSIFIED", "COD_COMPUTER_MINOR_DESKTOP", "COD_COMPUTER_MINOR_SERVER", "COD_COMPUTER_MINOR_LAPTOP", "COD_COMPUTER_MINOR_HANDHELD", "COD_COMPUTER_MINOR_PALM", "COD_COMPUTER_MINOR_WEARABLE", "COD_PHONE_MINOR_UNCLASSIFIED", "COD_PHONE_MINOR_CELLULAR", "COD_PHONE_MINOR_CORDLESS", "COD_PHONE_MINOR_SMART", "COD_PHONE_MINOR_WIRED_MODEM", "COD_AUDIO_MINOR_UNCLASSIFIED", "COD_AUDIO_MINOR_HEADSET", "COD_AUDIO_MINOR_HANDS_FREE", "COD_AUDIO_MINOR_HEADSET_HANDS_FREE", "COD_AUDIO_MINOR_MICROPHONE", "COD_AUDIO_MINOR_LOUDSPEAKER", "COD_AUDIO_MINOR_HEADPHONES", "COD_AUDIO_MINOR_PORTABLE_AUDIO", "COD_AUDIO_MINOR_CAR_AUDIO", "COD_AUDIO_MINOR_SET_TOP_BOX", "COD_AUDIO_MINOR_HIFI_AUDIO", "COD_AUDIO_MINOR_VCR", "COD_AUDIO_MINOR_VIDEO_CAMERA", "COD_AUDIO_MINOR_CAMCORDER", "COD_AUDIO_MINOR_VIDEO_MONITOR", "COD_AUDIO_MINOR_VIDEO_DISPLAY_LOUDSPEAKER", "COD_AUDIO_MINOR_VIDEO_DISPLAY_CONFERENCING", "COD_AUDIO_MINOR_GAMING_TOY", "COD_PERIPHERAL_MINOR_NO_CATEGORY", "COD_PERIPHERAL_MINOR_JOYSTICK", "COD_PERIPHERAL_MINOR_GAMEPAD", "COD_PERIPHERAL_MINOR_REMOTE_CONTROL", "COD_PERIPHERAL_MINOR_SENSING", "COD_IMAGING_MINOR_DISPLAY_MASK", "COD_IMAGING_MINOR_CAMERA_MASK", "COD_IMAGING_MINOR_SCANNER_MASK", "COD_IMAGING_MINOR_PRINTER_MASK", "COD_LAN_MINOR_UNCLASSIFIED" };

		public static Image resourceImage(string ImageName, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool UseSmallImages)
		{
			ResourceManager resManager = getResManager(UseSmallImages);
			return (Image)resManager.GetObject(ImageName);
		}

		/// <summary>
		/// Same lookup as resourceImage, but the cast throws InvalidCastException if the stored
		/// object is another Image type.
		/// </summary>
		public static Bitmap resourceBitmap(string ImageName, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool UseSmallImages)
		{
			ResourceManager resManager = getResManager(UseSmallImages);
			return (Bitmap)resManager.GetObject(ImageName);
		}

		/// <summary>
		/// Builds an Icon that the caller owns from a bitmap resource; only the cloned Icon
		/// outlives the call.
		/// </summary>
		public static Icon resourceIcon(string ImageName, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool UseSmallImages)
		{
			Bitmap imageBitmap = null;
			try
			{
				imageBitmap = resourceBitmap(ImageName, UseSmallImages);
				// If the resource is missing, GetObject returns null and GetHicon throws. The
				// finally still runs, and the bitmap is disposed whether or not the icon was made.
				// FromHandle does not own the handle: the clone does, and the handle is destroyed.
				IntPtr hIcon = imageBitmap.GetHicon();
				Icon icon = (Icon)Icon.FromHandle(hIcon).Clone();
				NativeModule.DestroyIcon(hIcon);
				return icon;
			}
			finally
			{
				if (imageBitmap != null)
				{
					imageBitmap.Dispose();
				}
			}
		}

		/// <summary>
		/// Appends every COD image in array order, so an image's position in il is its
		/// CODImageIndex plus the number of images il already held; pass that count as BaseIndex to
		/// the three-argument CODImageIndex.
		/// </summary>
		public static void LoadCODImages(ImageList il, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool UseSmallImages)
		{
				ResourceManager resManager = getResManager(UseSmallImages);
				foreach (string imageName in cod_images)
				{
					il.Images.Add((Image)resManager.GetObject(imageName));
				}
		}

		/// <summary>
		/// CODImage, CODBitmap and CODIcon share one path: pair to index, index to name, name to
		/// resource. Unknown pairs map to index 0, so they get the generic COD image instead of an
		/// error.
		/// </summary>
		public static Image CODImage(int Major, int Minor, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool UseSmallImages)
		{
			string imageName = cod_images[CODImageIndex(Major, Minor)];
			return (Image)getResManager(UseSmallImages).GetObject(imageName);
		}

		public static Bitmap CODBitmap(int Major, int Minor, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool UseSmallImages)
		{
			string imageName = cod_images[CODImageIndex(Major, Minor)];
			return (Bitmap)getResManager(UseSmallImages).GetObject(imageName);
		}

		public static Icon CODIcon(int Major, int Minor, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool UseSmallImages)
		{
			return resourceIcon(cod_images[CODImageIndex(Major, Minor)], UseSmallImages);
		}

		public static string CODImageName(int Major, int Minor)
		{
			int index = CODImageIndex(Major, Minor);
			return cod_images[index];
		}

		/// <summary>
		/// Offsets the index for an ImageList that held BaseIndex images first; for example, major
		/// 2, minor 1 with BaseIndex 5 gives 9 + 5 = 14.
		/// </summary>
		public static int CODImageIndex(int Major, int Minor, int BaseIndex)
		{
			return CODImageIndex(Major, Minor) + BaseIndex;
		}

		/// <summary>
		/// Returns 0 for a major outside 1–6, and for any minor that its major does not list. LAN
		/// ignores the minor and always gives 40.
		/// </summary>
		public static int CODImageIndex(int Major, int Minor)
		{
			switch (Major)
			{
				case 0:
					return 0;
				case 1: // Computer
					switch (Minor)
					{
						case 0:
							return 1; // Unclassified
						case 1:
							return 2; // Desktop
						case 2:
							return 3; // Server
						case 3:
							return 4; // Laptop
						case 4:
							return 5; // Handheld
						case 5:
							return 6; // Palmsized
						case 6:
							return 7; // Wearable
						default:
							return 0;
					}

				case 2: // Phone
					switch (Minor)
					{
						case 0:
							return 8; // Unclassified
						case 1:
							return 9; // Cellular
						case 2:
							return 10; // Cordless
						case 3:
							return 11; // Smart
						case 4:
							return 12; // Wired Modem
						default:
							return 0;
					}

				case 3: // LAN
					return 40;

				case 4: // Audio/Video
					switch (Minor)
					{
						case 0:
							return 13; // Unclassified
						case 1:
							return 14; // Headset
						case 2:
							return 15; // Hands free
						case 3:
							return 16; // Headset/Hands free
						case 4:
							return 17; // Microphone
						case 5:
							return 18; // Loudspeaker
						case 6:
							return 19; // Headphones
						case 7:
							return 20; // Portable Audio
						case 8:
							return 21; // Car audio
						case 9:
							return 22; // Set-top box
						case 10:
							return 23; // Hi-Fi audio
						case 11:
							return 24; // VCR
						case 12:
							return 25; // Video camera
						case 13:
							return 26; // Camcorder
						case 14:
							return 27; // Video monitor
						case 15:
							return 28; // Video display / Loudspeaker
						case 16:
							return 29; // Video display / Conferencing
						default:
							return 0;
						// Minor 17 is not listed and falls to default, giving 0; only minor 18
						// gives the gaming-toy image 30.
						case 18:
							return 30; // Gaming toy
					}

				case 5: // Peripheral
					// Only the low four bits are compared: minor 0x13 becomes 0x03 and gives
					// remote control (34), while 0x15 becomes 0x05, which is unlisted and gives 0.
					switch (Minor & 0xf)
					{
						case 0x00:
							return 31; // Unclassified
						case 0x01:
							return 32; // Joystick
						case 0x02:
							return 33; // Gamepad
						case 0x03:
							return 34; // Remote control
						case 0x04:
							return 35; // Sensing
						default:
							return 0;
					}
				// Bits are tested from bit 2 upward and the first set bit wins. Minor 0x28 has
				// bits 3 and 5 set and returns camera (37), not printer. A minor with none of bits
				// 2–5 set returns 0.
				case 6: // Imaging
					// This is a mask, need to interpret all bits
					if ((Minor & (1 << 2)) != 0)
					{
						return 36; // Display
					}
					if ((Minor & (1 << 3)) != 0)
					{
						return 37; // Camera
					}
					if ((Minor & (1 << 4)) != 0)
					{
						return 38; // Scanner
					}
					if ((Minor & (1 << 5)) != 0)
					{
						return 39; // Printer
					}
					return 0;

				default:
					return 0;
			}
		}

		/// <summary>
		/// Each manager is created on its first request from the executing assembly, then reused.
		/// The two sets are cached separately, so asking for one never loads the other.
		/// </summary>
		private static ResourceManager getResManager([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool UseSmallImages)
		{
			if (UseSmallImages)
			{
				if (res_small == null)
				{
					res_small = new ResourceManager("BlueCiuccNET.CDeviceResx_SMALL", System.Reflection.Assembly.GetExecutingAssembly());
				}
				return res_small;
			}
			else
			{
				if (res_large == null)
				{
					res_large = new ResourceManager("BlueCiuccNET.CDeviceResx_LARGE", System.Reflection.Assembly.GetExecutingAssembly());
				}
				return res_large;
			}
		}
	}
}
