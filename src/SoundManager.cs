/*
 * Concrete singleton of the library's sound manager, adding nothing to the base class.
 */
using Jalrinor.Sounds;

public class SoundManager:AbsSoundManager<SoundManager>
{
	public SoundManager():base()
	{
		
	}
}
