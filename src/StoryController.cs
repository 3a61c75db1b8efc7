/*
 * Shows the story for the current level. Start reads GameData's curLevel and sets three labels'
 * localization keys from the matching dataStory entry. OnSkip plays a sound, enables pnCollider
 * and switches to the loading scene. UpdateVerticalScrollbar and WriterFinished are public hooks:
 * until WriterFinished is called, the scrollbar is held at 1 once it has gone from transparent to
 * visible.
 */
using UnityEngine;

public class StoryController : MonoBehaviour
{
    public GameObject pnCollider;
    public UIScrollBar vScrollbar;
    public bool tWriterFinished;
    private bool alphaZero;
    public DataStory[] dataStory;
    public UILabel lblChapter;
    public UILabel lblNameLevel;
    public UILabel lblStory;
    private int curLV;
    private bool isInit;
    private bool isHover = false;

    void Start()
    {
        curLV = GameData.gameData.curLevel;
        // Levels count from 1 and dataStory from 0, so level 3 shows dataStory[2].
        InitStory(curLV - 1);
        pnCollider.SetActive(false);
    }

    void Update()
    {
    }

    void InitStory(int id)
    {
        // Each label gets its key first, then UpdateUI so it redraws with the new text.
        lblChapter.GetComponent<AutoLocalization.TextLocalizer>().Key = dataStory[id].strChapter;
        lblChapter.GetComponent<AutoLocalization.TextLocalizer>().UpdateUI();

        lblNameLevel.GetComponent<AutoLocalization.TextLocalizer>().Key = dataStory[id].strNameLevel;
        lblNameLevel.GetComponent<AutoLocalization.TextLocalizer>().UpdateUI();

        lblStory.GetComponent<AutoLocalization.TextLocalizer>().Key = dataStory[id].strStory;
        lblStory.GetComponent<AutoLocalization.TextLocalizer>().UpdateUI();
    }

    //------------------------------------------
    // Sound
    //------------------------------------------
    public void OnHover()
    {
        if (!isHover)
        {
            isHover = true;
            AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundHover, AudioManager.audioManager.sfxVolume);
        }
    }

    public void OnHoverOut()
    {
        isHover = false;
    }

    public void OnSkip()
    {
        AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundFeed, AudioManager.audioManager.sfxVolume);
        pnCollider.SetActive(true);
        GameManager.SwitchScene(Tags.SCENE_LOADING);
    }

    public void UpdateVerticalScrollbar()
    {
        // alphaZero latches once the scrollbar has been fully transparent. After that, while the
        // writer is still running and the bar is fully visible, its value is held at 1.
        if (vScrollbar.alpha == 0)
        {
            alphaZero = true;
        }

        if (!tWriterFinished && alphaZero == true && vScrollbar.alpha == 1)
        {
            vScrollbar.value = 1f;
        }
    }

    public void WriterFinished()
    {
        tWriterFinished = true;
    }
}
