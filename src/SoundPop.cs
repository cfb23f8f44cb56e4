using UnityEngine;

public class SoundPop : MonoBehaviour {
    /// <summary>
    /// 회전하며 다음 총알을 쏠수 있게 장전되어지는 축, 애니메이션의 이벤트 처리 스크립트
    /// </summary>
    public void soundPop()
    {
        // Called by an animation event on the speed-loader clip.
        DCUtility.soundPop(gameObject, "speedloader");
    }
}
