/*
 * Signs a photo file by writing coordinates, a seed-plus-hash comment and a description into its
 * metadata, and later reads the seed back or checks the hash. The comment is the seed as exactly
 * ten digits, followed by a hash of the image's pixel bytes. CheckAuthenticity recomputes that
 * hash from the pixels now in the file, so metadata edits leave a photo authentic while pixel
 * edits do not.
 */
using NorvaLio;
using UnityEngine;

namespace ShutterStroll.Photos {
  public static class PhotoAuthentication {
    private const string k_Salt = "SALT_PLACEHOLDER";

    /// <summary>
    /// All three fields are set on one metadata object and written by a single save at the end.
    /// </summary>
    public static void SignPhoto(string photoPath, int seed) {
      var metadata = new ImageMetadata(photoPath);
      SetCoordinates(metadata, seed);
      SetChecksum(metadata, seed);
      metadata.SetMetaData(ImageMetadata.Metadata.Description, "taken in Shutter Stroll");
      metadata.SaveMetadata();
    }

    public static int GetSeedFromMetadata(ImageMetadata metadata) {
      var comment = metadata.GetMetaData(ImageMetadata.Metadata.Comment);
      //images that were not made by Shutter Stroll
      if (comment.Length < 10) return -1;
      // Example: a comment of 0000012345 followed by the hash gives seed 12345, and ten leading
      // characters that are not a number give -1.
      if (!int.TryParse(comment.Substring(0, 10), out var seed)) return -1;
      return seed;
    }

    public static bool CheckAuthenticity(ImageMetadata metadata) {
      var hash = HashPhoto(metadata.Image);
      var imageHash = GetHashFromMetadata(metadata);
      // Case is ignored, so a hash stored in either letter case still matches.
      return string.Equals(hash, imageHash, System.StringComparison.OrdinalIgnoreCase);
    }

    private static void SetChecksum(ImageMetadata metadata, int seed) {
      var seedString = GetHashableSeedString(seed);
      var hash = HashPhoto(metadata.Image);
      metadata.SetMetaData(ImageMetadata.Metadata.Comment, seedString + hash);
    }

    private static string GetHashFromMetadata(ImageMetadata metadata) {
      var comment = metadata.GetMetaData(ImageMetadata.Metadata.Comment);
      if (comment.Length < 10) return string.Empty;
      // Everything after the ten seed digits is the stored hash.
      return comment.Substring(10);
    }

    private static string HashPhoto(System.Drawing.Image image) {
      // The pixel array is serialized first and those bytes are hashed, so the hash depends on the
      // serialized form, not only on the raw pixels.
      var imageData = ProcessUsingLockbits(image as System.Drawing.Bitmap);
      byte[] imageBinary;
      var binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
      using (var memoryStream = new System.IO.MemoryStream()) {
        binaryFormatter.Serialize(memoryStream, imageData);
        imageBinary = memoryStream.ToArray();
      }

      return NorvaLio.Files.Hashing.GetHash(imageBinary);
    }

    private static void SetCoordinates(ImageMetadata metadata, int seed) {
      var seedObj = new Management.Seed();
      seedObj.SetSeed(seed);
      var coordinates = seedObj.GetSeedString();
      // The degree sign is written as an asterisk in the Title field.
      coordinates = coordinates.Replace("°", "*");
      metadata.SetMetaData(ImageMetadata.Metadata.Title, coordinates);
    }

    private static string GetHashableSeedString(int seed) {
      // Zero-pads to ten digits, e.g. 42 becomes 0000000042, the fixed width the readers slice on.
      return seed.ToString("0000000000");
    }

    private static byte[] ProcessUsingLockbits(System.Drawing.Bitmap processedBitmap) {
      // Lock the bitmap's bits. 
      var bmpData = processedBitmap.LockBits(new System.Drawing.Rectangle(0, 0, processedBitmap.Width,
          processedBitmap.Height),
        System.Drawing.Imaging.ImageLockMode.ReadWrite, processedBitmap.PixelFormat);

      int bytesPerPixel = System.Drawing.Image.GetPixelFormatSize(processedBitmap.PixelFormat) / 8;
      // Rows are padded to the stride, so the copy includes padding bytes; e.g. a 3-pixel row at
      // 24 bits holds 9 colour bytes in a 12-byte stride.
      int byteCount = bmpData.Stride * processedBitmap.Height;
      var pixels = new byte[byteCount];
      // Get the address of the first line.
      var ptrFirstPixel = bmpData.Scan0;
      // Copy the RGB values into the array.
      System.Runtime.InteropServices.Marshal.Copy(ptrFirstPixel, pixels, 0, pixels.Length);
      int heightInPixels = bmpData.Height;
      int widthInBytes = bmpData.Width * bytesPerPixel;

      for (int y = 0; y < heightInPixels; ++y) {
        int currentLine = y * bmpData.Stride;
        for (int x = 0; x < widthInBytes; x = x + bytesPerPixel) {
          int oldBlue = pixels[currentLine + x];
          int oldGreen = pixels[currentLine + x + 1];
          int oldRed = pixels[currentLine + x + 2];

          pixels[currentLine + x] = (byte) oldBlue;
          pixels[currentLine + x + 1] = (byte) oldGreen;
          pixels[currentLine + x + 2] = (byte) oldRed;
        }
      }

      // Copy the RGB values back to the bitmap
      System.Runtime.InteropServices.Marshal.Copy(pixels, 0, ptrFirstPixel, pixels.Length);
      // Unlock the bits.
      processedBitmap.UnlockBits(bmpData);
      return pixels;
    }
  }
}
