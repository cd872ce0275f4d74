
/*
 * A lazily created shared instance holds which user scene is current. It starts on
 * eSCUserSceneSelf, and callers read or replace it through the getter and setter.
 */
namespace StarChef
{
    public class SCUserSceneManager
    {
        protected SCUserSceneTag mCurrentUserScene;

        private static SCUserSceneManager _instance;

        public SCUserSceneManager()
        {
            mCurrentUserScene = SCUserSceneTag.eSCUserSceneSelf;
        }


        public static SCUserSceneManager Instance()
        {
            // The instance is built on the first call to Instance and reused after that.
            if (_instance == null)
            {
                _instance = new SCUserSceneManager();
            }
            return _instance;
        }

        public SCUserSceneTag GetCurrentUserScene()
        {
            return mCurrentUserScene;
        }

        public void SetCurrentUserScene(SCUserSceneTag inUserScene)
        {
            mCurrentUserScene = inUserScene;
        }
    }
}
