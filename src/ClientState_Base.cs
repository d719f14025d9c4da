/*
 * Defines the enter and leave hooks that ClientStateMachine calls when it switches states, with
 * one subclass per game state. The base hooks do nothing, so a subclass overrides only what it
 * needs. The machine calls the old state's OnLeave before the new state's OnEnter, synchronously
 * within ConvertToState.
 */
using UnityEngine;
using Zalvora.Common;

/// <summary>
/// State for client
/// </summary>
public class ClientState_Base
{
    /// <summary>
    /// Called right after this state becomes current and before the change callbacks fire.
    /// </summary>
    public virtual void OnEnter()
    {
        
    }
    /// <summary>
    /// Called before the next state's OnEnter, and skipped on the very first change because no
    /// state was current.
    /// </summary>
    public virtual void OnLeave()
    {
        
    }
}

/// <summary>
/// For the state which has nothing to do
/// </summary>
public class ClientState_Empty:ClientState_Base
{
    /// <summary>
    /// Does not call base, which behaves the same because the base hooks are empty.
    /// </summary>
    public override void OnEnter()
    {

    }
    public override void OnLeave()
    {

    }
}
/// <summary>
/// Dealing with updating code
/// </summary>
public class ClientState_Update : ClientState_Base
{
    public override void OnEnter()
    {
        base.OnEnter();
        
       
    }
    public override void OnLeave()
    {
        base.OnLeave();
       
    }
}

/// <summary>
/// Update other resource here
/// </summary>
public class ClientState_UpdateOtherRes : ClientState_Base
{
    public override void OnEnter()
    {
        base.OnEnter();

     
    }
    public override void OnLeave()
    {
        base.OnLeave();

      
    }
}

/// <summary>
/// Dealing with loading action
/// </summary>
public class ClientState_Loading : ClientState_Base
{
    public override void OnEnter()
    {
        base.OnEnter();
    }
    public override void OnLeave()
    {
        base.OnLeave();
    }
}

/// <summary>
/// Dealing with starting the game
/// </summary>
public class ClientState_StartGame : ClientState_Base
{
    public override void OnEnter()
    {
        base.OnEnter();

      
    }
    public override void OnLeave()
    {
        base.OnLeave();
    }
}

/// <summary>
/// go to login page
/// </summary>
public class ClientState_Login : ClientState_Base
{
    public override void OnEnter()
    {
        base.OnEnter();


    }
    public override void OnLeave()
    {
        base.OnLeave();

    }
}

/// <summary>
/// Registered under eState_FocusFish in ClientStateMachine.Init.
/// </summary>
public class ClientState_FocusFish : ClientState_Base
{
    public override void OnEnter()
    {
        base.OnEnter();


    }
    public override void OnLeave()
    {
        base.OnLeave();
    }
}

/// <summary>
/// Dealing with logic of game main,
/// </summary>
public class ClientState_GameMain : ClientState_Base
{
    public override void OnEnter()
    {
        base.OnEnter();


    }
    public override void OnLeave()
    {
        base.OnLeave();

    }
}
