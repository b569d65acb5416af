/*
 * Carries across scenes whether MainMenu started a continue or a new game.
 */
using UnityEngine;

public class SessionData : Singleton<SessionData>
{
  
    public bool isContinues;

}
