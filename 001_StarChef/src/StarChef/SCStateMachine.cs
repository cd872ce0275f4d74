/*
 * Holds one current SCState and forwards updates, messages, and pause and resume calls to it. The
 * machine retains the state it holds and releases it when that state is replaced or disposed.
 * ChangeState calls Exit on the old state and Enter on the new one around the swap.
 */
namespace StarChef
{
    public class SCStateMachine : Neuron.CRoot
    {
        private SCState	mCurrentState;

        public SCStateMachine()
        {
            mCurrentState = null;
        }

        public override void Dispose()
        {
            if (mCurrentState != null)
            {
                mCurrentState.Release();
            }
			
            mCurrentState = null;
        }
    
        /// <summary>
        /// Releases the old state before retaining the new one; unlike ChangeState, it calls
        /// neither Exit nor Enter.
        /// </summary>
        public void SetCurrentState(SCState inState)
        {
            if (mCurrentState != null)
            {
                mCurrentState.Release();
            }

            mCurrentState = inState;

            if (mCurrentState != null)
            {
                mCurrentState.Retain();
            }
        }
    
        public SCState	GetCurrentState()
        {
            return mCurrentState;
        }

        /// <summary>
        /// Does nothing while no state is set.
        /// </summary>
        public void Update(float inDelta)
        {
            if (mCurrentState != null)
            {
                mCurrentState.Execute(inDelta);
            }
        }

        /// <summary>
        /// Returns false while no state is set, so the caller treats the message as unhandled.
        /// </summary>
        public bool HandleMessage(SCMessage inMsg)
        {
            bool lHasFoundMsg = false;

            if (mCurrentState != null)
            {
                lHasFoundMsg = mCurrentState.OnMessage(inMsg);				
            }

            return lHasFoundMsg;
        }
    
        /// <summary>
        /// The order is Exit on the old state, then the swap with release and retain, then Enter on
        /// the new state.
        /// </summary>
        public void ChangeState(SCState inNewState)
        {
            if (mCurrentState != null)
            {
                mCurrentState.Exit();
            }

            SetCurrentState(inNewState);

            mCurrentState.Enter();
        }
    
        public void PauseCurrentState()
        {
            if (mCurrentState != null)
            {
                mCurrentState.SaveState();
            }
        }
    
        public void RestorePreviousState()
        {
            if (mCurrentState != null)
            {
                mCurrentState.RestoreState();
            }
        }
    }
}
