/*
 * Builds dialog text and tutorial mascot image paths by joining the folder prefixes
 * kCuisineTextImagePath and kChefImagePath with file names. Both sides of each join are constants,
 * so every result is fixed at compile time, and changing a prefix changes every path built from
 * it.
 */
namespace StarChef
{
    public partial class SCImagePathsHeader
    {
        public const string kSCWelcomeTextImagePath     = SCImagePathsHeader.kCuisineTextImagePath + "welcome_text.png";
        public const string kSCAwesomeTextImagePath     = SCImagePathsHeader.kCuisineTextImagePath + "awesome_text.png";

        public const string kSCGreetingsChefTextImagePath = SCImagePathsHeader.kCuisineTextImagePath + "greetings_chef.png";
        public const string kSCCateringTextImagePath = SCImagePathsHeader.kCuisineTextImagePath + "catering_text.png";

        /// <summary>
        /// Each mascot has a full image and a head image. Most head files add an m_ or f_ prefix to
        /// the name.
        /// </summary>
        public const string kSCFemaleChefMascotImagePath        = SCImagePathsHeader.kChefImagePath + "welcome_chef.png";
        public const string kSCFemaleChefMascotHeadImagePath    = SCImagePathsHeader.kChefImagePath + "f_chef.png";

        public const string kSCGardenerMascotImagePath          = SCImagePathsHeader.kChefImagePath + "gardener.png";
        public const string kSCGardenerMascotHeadImagePath      = SCImagePathsHeader.kChefImagePath + "m_gardener.png";

        public const string kSSalesmanMascotImagePath           = SCImagePathsHeader.kChefImagePath + "salesman.png";
        public const string kSSalesmanMascotHeadImagePath       = SCImagePathsHeader.kChefImagePath + "m_salesman.png";

        public const string kSCNeighbourMascotImagePath         = SCImagePathsHeader.kChefImagePath + "m_mascot.png";
        public const string kSCNeighbourMascotHeadImagePath     = SCImagePathsHeader.kChefImagePath + "m_neighbour.png";


        /// <summary>
        /// This full image resolves to the same tutorial file as one of the character portrait
        /// constants.
        /// </summary>
        public const string kSCKathyImagePath       = SCImagePathsHeader.kChefImagePath + "f_kathy.png";
        public const string kSCKathyHeadImagePath   = SCImagePathsHeader.kChefImagePath + "f_kathy_icon.png";
    }
}
