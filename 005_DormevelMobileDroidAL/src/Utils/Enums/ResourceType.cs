/*
 * Three Android resource kinds: strings, drawables and mipmaps.
 */
namespace Dormevel.Mobile.Droid.AL.Utils.Enums
{
	public enum ResourceType
	{
		String,
		Drawable,
		Mipmap
	}
}
