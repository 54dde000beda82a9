/*
 * Keeps one volume controller across scenes and stores the volume in PlayerPrefs under "Volume",
 * with 0.5 as the default. ChangeVol applies a slider value to AudioListener and saves it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VolumeChange1 : MonoBehaviour
{
    float newVol;
    private static bool isClone; //저장되어있는 인스턴스가있나 없나 확인
    void Start()
    {
        //새로운 볼륨을 가지고 있고 PlayerPref의 볼륨과 같은 값을 저장해둡니다.
        newVol = PlayerPrefs.GetFloat("Volume", 0.5f);
        // Writing the value straight back makes sure the key exists even on the first run.
        PlayerPrefs.SetFloat("Volume", newVol);

        //초기 볼륨은 새볼륨값과 같아집니다.
        AudioListener.volume = newVol;
    }
    private void Awake()
    {
        // A second instance that finds the flag set destroys itself. The method keeps running
        // after that, so the flag ends up true again.
        if (isClone)
        {
            isClone = false;
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);//씬이 변경될때 삭제되지 않음.
        isClone = true;
    }
    void Update()
    {
        // Leaving for this scene destroys the controller and clears the flag, so the next instance
        // created survives.
        if(SceneManager.GetActiveScene().name == "World selection")//베스트  것은 특정 씬을 절대로 사용하지 않는것임.
        {
            isClone = false;
            Destroy(this.gameObject);
        }
    }
    public void ChangeVol(float newValue)
    {
        // slider에 n값을 가져옵니다. 슬라이더의 형식은 0에서 1값을 가집니다.
        newVol = newValue;

        // 볼륨을 slider 값에 조정합니다.
        AudioListener.volume = newVol;

        // new영역을 PlayerPref 볼륨에 저장하기.
        PlayerPrefs.SetFloat("Volume", newVol);
    }
}
