/*
 * Declares one enum whose eight named values mark the distinct states the game can be in.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Dont_Give_Me_Cooties
{
	enum state
	{
		/// <summary>
		/// As the first member, Load has value zero, so an unassigned state field defaults to it.
		/// </summary>
		Load,
		Title,
		Play,
		MIROVIA,
		Splash,
		Highscores,
		Awards,
		Help

	}
}
