/*
 * Forwards ActionImpact messages to the parent object; ignores all others.
 */
using UnityEngine;

public class RoundBoxRecieve : DCObject {

	public override void message (DCMsgType msg)
	{
		switch(msg)
		{
		case DCMsgType.ActionImpact :
			this.parentObject.message(msg);
			break;
		}
	}
}
