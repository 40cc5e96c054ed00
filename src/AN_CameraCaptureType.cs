/// <summary>
/// Names two camera capture sizes: a small thumbnail or a full-size photo.
/// </summary>
public enum AN_CameraCaptureType {
  Thumbnail,
  FullSizePhoto,
}
