/*
 * Playback modes: Once is zero, and Loop implicitly takes one.
 */
namespace StarChef {
	public enum ePlayMode {
		Once = 0,
		Loop
	}
}
