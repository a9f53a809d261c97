/*
 * Final cinematics step: it does nothing on activation and loads the "Map" scene when deactivated.
 */
using UnityEngine;

public class FinishCinematics : AbstractCinematicsEvent {

   protected override void OnActiveMe (ICinematicsContext context)
   {
       // do nothing
   }

   protected override void OnDeactiveMe (ICinematicsContext context)
   {
       Application.LoadLevel("Map");
   }
}
