using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// On the progress bar: loads a scene in the background and fills the bar with its progress.
/// </summary>
public class ClickToLoadAsync : MonoBehaviour
{
    public Image LoadingBar;

    public void ClickAsync(string scene)
    {
        gameObject.SetActive(true);
        StartCoroutine(LoadAsync(scene));
    }

    private IEnumerator LoadAsync(string scene)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(scene);
        while (!async.isDone)
        {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }
}
