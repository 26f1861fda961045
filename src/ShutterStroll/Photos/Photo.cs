/*
 * Wraps one image file on disk and loads its metadata, seed and sprite lazily, each on first
 * request and cached after. The seed is parsed from the metadata comment, so the first call also
 * reads the metadata. An unsigned photo yields -1, which is cached like any other seed.
 */
using NorvaLio;
using UnityEngine;

namespace ShutterStroll.Photos {
  public class Photo {
    private ImageMetadata m_Metadata;
    private int? m_Seed;
    private Sprite m_Sprite;
    private string m_Path;

    public Photo(string path) {
      m_Path = path;
    }

    public int GetSeed() {
      if (m_Seed != null) return m_Seed.Value;
      var metadata = GetMetadata();
      m_Seed = PhotoAuthentication.GetSeedFromMetadata(metadata);
      return m_Seed.Value;
    }

    public ImageMetadata GetMetadata() {
      if (m_Metadata != null) return m_Metadata;
      m_Metadata = new ImageMetadata(m_Path);
      return m_Metadata;
    }

    public Sprite GetSprite() {
      if (m_Sprite != null) return m_Sprite;
      byte[] fileData;
      using (var fileStream = new System.IO.FileStream(m_Path, System.IO.FileMode.Open)) {
        fileData = new byte[fileStream.Length];
        fileStream.Read(fileData, 0, (int) fileStream.Length);
      }

      var tex = new Texture2D(2, 2);
      tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
      tex.Apply();
      // Pivot Vector2.zero puts the sprite origin at its bottom-left corner.
      m_Sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
      return m_Sprite;
    }
  }
}
