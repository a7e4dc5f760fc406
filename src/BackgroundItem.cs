/*
 * Gives scenery objects a hit reaction. When a Hitted message arrives, it spawns the configured
 * impact effect at the hit point and plays the configured sound there. The message is then passed
 * on to the base item handling.
 */
using UnityEngine;
using Jalrinor.Shooter.Messages;
using Dev;
using Jalrinor.Cs;
using Jalrinor.Util;

public class BackgroundItem : AbsItem
{

    /// <summary>
    /// Both fields are public, so each instance can set its own effect and sound; the values here
    /// are only defaults.
    /// </summary>
    public EffectsManager.EffectType effectType = EffectsManager.EffectType.WFXM_BImpactSoftBodyHole;
	
	public string soundName = "fx_hit1";


    public BackgroundItem():base()
    {

    }

    #region implemented abstract members of AbsItem

    public override void Handle<T> (IMessageHandler source, SwitchMessage<Jalrinor.Shooter.Messages.MessageType, T> switchMessage, params object[] messages)
    {
        switchMessage.Case<AbsItem,AbsShooterHit>(MessageType.Hitted,delegate(AbsItem item, AbsShooterHit hit) { 
			SingletonScript<EffectsManager>.Instance.Effect(hit.point,hit.normal,effectType,5);
			
			SingletonScript<SoundManager>.Instance.PlayEffect(soundName,hit.point);
        });
        base.Handle(source,switchMessage,messages);
    }

    #endregion
}
