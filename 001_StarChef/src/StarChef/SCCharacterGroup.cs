namespace StarChef
{
    /// <summary>
    /// What SCUnityCharacterLoader reads off a character's name: gender, build and role.
    /// </summary>
    public class SCCharacterGroup
    {
        public string mCharacterName;
        public SCCharacterCategory mCharacterCategory;
        public SCCharacterFitness mCharacterFitness;
        public SCCharacterRole mCharacterRole;
    }
}
