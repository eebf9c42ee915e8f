namespace Dont_Give_Me_Cooties
{
    static class Program
    {
        #region Public Methods

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // The using block disposes the game and its graphics resources once Run returns.
            using (Game1 game = new Game1())
            {
                // Run blocks until the game exits.
                game.Run();
            }
        }

        #endregion
    }
}
