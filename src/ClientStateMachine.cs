/*
 * Switches the client between registered game states one at a time and notifies listeners when a
 * switch ends. Init must run first, to fill the state table and to mark that no state is active.
 * ConvertToState then leaves the current state, enters the next one and fires every callback
 * collected since the last switch. Callbacks from RegisterCallBackOnChangedFinished and from
 * ConvertToState share one delegate, so all of them run together after the next completed change.
 */
using System;
using System.Collections.Generic;
using Zalvora.Common;
using UnityEngine;

/// <summary>
/// State change information
/// </summary>
public class StateChangeArgs
{
    public EnumGameState GameState;
    public Action CallBack;//state change finished call back
}

/// <summary>
/// State manager for client
/// </summary>
public class ClientStateMachine
{
    #region Properties

    /// <summary>
    /// eState_Max means that no state has been entered yet.
    /// </summary>
    public EnumGameState CurrentGameState { get; private set; }
    public EnumGameState NextGameState { get; private set; }
    /// <summary>
    /// True from the start of ConvertToState until the new state's OnEnter returns, so callbacks
    /// already see it as false.
    /// </summary>
    public bool IsChangingState { get; private set; }

    #endregion

    #region Private fields

    Dictionary<EnumGameState, ClientState_Base> m_dicClientState = new Dictionary<EnumGameState, ClientState_Base>();
    private ClientState_Base m_currentClientState;
    private bool m_bScenePrepared;
    private bool m_bResourceLoaded;
    private Action m_callBackWhenChangeFinished;
    #endregion

    public void Init()
    {
        //init client states
        m_dicClientState.Add(EnumGameState.eState_Update, new ClientState_Update());
        m_dicClientState.Add(EnumGameState.eState_UpdateOtherRes, new ClientState_UpdateOtherRes());
        m_dicClientState.Add(EnumGameState.eState_Loading, new ClientState_Loading());
        m_dicClientState.Add(EnumGameState.eState_StartGame, new ClientState_StartGame());
        m_dicClientState.Add(EnumGameState.eState_Login, new ClientState_Login());
        m_dicClientState.Add(EnumGameState.eState_GameMain, new ClientState_GameMain());
        m_dicClientState.Add(EnumGameState.eState_FocusFish, new ClientState_FocusFish());
        m_dicClientState.Add(EnumGameState.eState_Empty, new ClientState_Empty());
        // eState_Max is not in the table and serves as the no-state marker that ConvertToState
        // checks.
        CurrentGameState = EnumGameState.eState_Max;
        IsChangingState = false;
    }

    /// <summary>
    /// Register a call back when change state is done
    /// </summary>
    /// <param name="callBackOnChangeFinished">call back will be called when state change is done</param>
    public void RegisterCallBackOnChangedFinished(Action callBackOnChangeFinished)
    {
        // The callback is added, not replaced: it runs once on the next finished change and is
        // then dropped.
        m_callBackWhenChangeFinished += callBackOnChangeFinished;
    }

    /// <summary>
    /// Change state to next state
    /// </summary>
    /// <param name="nextGameState">The game state which will be convert to</param>
    /// <param name="callBackOnChangeFinished">Call back will be called when state change is done</param>
    public void ConvertToState(EnumGameState nextGameState, Action callBackOnChangeFinished)
    {
        //if the next state is current state,retrun this function
        if (nextGameState == CurrentGameState)
        {
            // Asking for the current state does nothing: the supplied callback is neither stored
            // nor run.
            return;
        }

        NextGameState = nextGameState;
        m_callBackWhenChangeFinished += callBackOnChangeFinished;

        //if current state is null,do change right now,else do enter it
        IsChangingState = true;
        // Only the first change, from eState_Max, skips OnLeave, because no state object exists
        // yet.
        if (CurrentGameState != EnumGameState.eState_Max)
        {
            m_currentClientState.OnLeave();

            DoChangeToNewState();
        }
        else
        {
            DoChangeToNewState();
        }
    }

    /// <summary>
    /// Do change current state to new state
    /// </summary>
    private void DoChangeToNewState()
    {
       
        //change client state
        CurrentGameState = NextGameState;
        NextGameState = EnumGameState.eState_Max;
        // A state not added in Init throws KeyNotFoundException here, after CurrentGameState has
        // already been updated.
        m_currentClientState = m_dicClientState[CurrentGameState];

        m_currentClientState.OnEnter();

        IsChangingState = false;

        //call back
        if (m_callBackWhenChangeFinished != null)
        {
            // The delegate is cleared before it is invoked, so a callback can start another change
            // and register new callbacks without itself running twice.
            Action temp = m_callBackWhenChangeFinished;
            m_callBackWhenChangeFinished = null;
            temp();
        }
    }
}
