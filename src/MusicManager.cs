/*
 * Plays the game's audio through two static AudioSources that InitSoundInfo creates once and keeps
 * alive across scene loads: a looping source for background music and a second source for short
 * effects. Background tracks are preloaded into a seven-slot array and picked by index, either
 * directly through PlayMusic or through PlayBGM, which maps a scene id to an index. Effects are
 * loaded from Resources on every call, either from a given path or by turning a SoundEvent into a
 * path under sound/. Two static flags are read from PlayerPrefs and written back to it. They gate
 * every play call, and the toggle methods flip them, stop the matching source and save the new
 * state. StopMusic and StopSound, and any play call made once a flag is on, use the sources
 * without a null check, so InitSoundInfo has to run first.
 */
using System.Collections;
using UnityEngine;
using System;

/// <summary>
/// PlaySoundWithEvent casts each value to int and matches it in a switch that gives every value
/// listed here its own clip path, so the explicit numbers must stay stable when values are added.
/// </summary>
public enum SoundEvent
{
    back = 0,//通用  -返回
    clickBtn = 1,//通用  -点击按钮
    classicMatchFinish = 2,//经典赛   -完成匹配
    classicMatching = 3,//经典赛   -匹配中
    classicMatchBegin = 4,//经典赛   -开始匹配
    borderFlyIn = 5,//通用 -本地飞入1
    borderFlyOut=6,//通用  -本地飞出
    reward=7,//通用  -领奖励
    finishAndWin=8,//训练赛    -通关胜利 
    finish=9,//训练赛     -通关结束
    finishAndLose=10,//训练赛    -通关失败
    compeleteOnmeMission= 11,//训练赛   -完成一个任务
    compeleteAllMissions=12,//训练赛    -完成所有任务
    winTrainCup=13,// 训练赛     -胜利奖杯
    classicCupAppear=14,//经典赛     -出现收奖杯
    classicCupCollect=15,// 经典赛     -收集奖杯
    getArrowPoints=16,// 经典赛     -出现命中d分   
    classicWin=17,// 经典赛     -你赢了
    classicLose=18,// 经典赛     -你输了
    collectACoin=19,// 商店/erzoon  -收集金币
    goNextSence=20,// 训练赛/社交  -去下一个场景     
    backNextSence=21,// 训练赛/社交  -返回上一个场景
    sliderItem=22,// 训练赛/社交/erzoon  -滑动item
    ready=23,// 训练赛  -准备
    go=24,// 训练赛  -开始吧
    arrowShot=25,// 训练赛  -射箭
    clickPanel=26,//通用  -点击panel
    clickItem=27,//通用  -点击item
    sale=28,//商店  -里面购买物品后的购买音效
    speedUp=29,//商店  -点击加速
    arrowShotPerf=30,//通用  -出现弓箭的延时音效
    niceShoot=31,//通用  -射中
    applause=32,//通用  -鼓掌
    huanhu=33,//通用  -欢呼
    missTarget=34,//通用  -脱靶

	failfinish=35,   //通用  -失败结算
	heartbeat=36,   //训练赛  -心跳
		
    pig=37,   //bugg飞机吃肉  
	bear =38,  
	chicken =39,  
	eagle =40,  
	rabbit =41,  

	fruitShot =42,  //集火并屏蔽射箭声音
	smallFruitShot =43,  //小怪物发火力球音效
    cutdown=44,  //倒计时
    unlock=45,  //经典赛开始界面
    excting=46,  //经典赛监听促进进度时声音
    hitBalloon=47,//击中气球音效
    hitBoli=48,//击中玻璃音效
    hitError=49,//射中银币

    changegift=50,//装备礼物图标切换为角色图标时播放的音效
    hitGround=51,//击落地面东西音效

    ban=52,                   //红人榜屏蔽某人的声音
    arrive=53,             //victory界面为了同步"you arrived"这句话的声音

    leagueUpdate=54,             //最强王座界面排名爬升
    leagueRankup=55,             //升杯杯

    showFace=56,//由透明到有
    openchest=57,//开宝箱
    drawcard=58,//抽卡
    chestappear=59,//宝箱出现在passFool页面
    cardlevup=60,//卡片升级

    spin=61,       //转盘
}


public class MusicManager : MonoBehaviour
{
    /// <summary>
    /// Root objects for the two sources. InitSoundInfo rebuilds both when either one is null, so
    /// these also serve as its already-initialised check.
    /// </summary>
    static GameObject gameMusicController;
    static GameObject gameSoundController;
    private static AudioSource _backMusicSource = null;
    private static AudioSource _SoundSource = null;
    /// <summary>
    /// Background tracks at indexes 0 to 6, filled by InitSoundInfo. PlayMusic indexes this array
    /// directly, so an index outside that range throws IndexOutOfRangeException.
    /// </summary>
    private static AudioClip[] clip = new AudioClip[7];
    /// <summary>
    /// Index of the clip now assigned to the music source. PlayMusic compares against it to skip
    /// reassigning the same clip, and ChangeMusicEnable replays it when music is switched back on.
    /// </summary>
    private static int curClipIndex = 0;
    /// <summary>
    /// Both flags stay false until InitSoundInfo reads them. Until then, play calls return without
    /// touching the still-null sources, unless a toggle has switched a flag on.
    /// </summary>
    public static bool isSoundEnable;
    public static bool isMusicEnable;
    //创建一个根节点，将sound挂在节点上，切换场景时不删除根节点则所有子节点均免死
    public static void InitSoundInfo()
    {
        // If either object is missing, both are created fresh, so a second call after a successful
        // one does nothing.
        if (gameMusicController == null || gameSoundController == null)
        {
            gameMusicController = new GameObject();
            gameSoundController = new GameObject();
            // Without this, the next scene load would destroy the objects and leave the static
            // source references pointing at destroyed components.
            DontDestroyOnLoad(gameMusicController);
            DontDestroyOnLoad(gameSoundController);
            _backMusicSource = gameMusicController.AddComponent<AudioSource>();
            _backMusicSource.loop = true;
            _SoundSource = gameSoundController.AddComponent<AudioSource>();
            
            // A missing key defaults to 1, so sound and music start enabled on first run.
            // Convert.ToBoolean maps any non-zero value to true.
            isSoundEnable = Convert.ToBoolean(PlayerPrefs.GetInt("isSoundEnable",1));
            isMusicEnable = Convert.ToBoolean(PlayerPrefs.GetInt("isMusicEnable",1));
            clip[0] = Resources.Load("sound/UiGMG") as AudioClip;
            clip[1] = Resources.Load("sound/forest") as AudioClip;
            clip[2] = Resources.Load("sound/sportground") as AudioClip;
            clip[3] = Resources.Load("sound/seaBG") as AudioClip;
            clip[4] = Resources.Load("sound/summer") as AudioClip;
            clip[5] = Resources.Load("sound/autumn") as AudioClip;
            clip[6] = Resources.Load("sound/winter") as AudioClip;
            // The index and the clip are both set to 0, so PlayMusic(0) below finds them equal and
            // only calls Play.
            curClipIndex = 0;
            _backMusicSource.clip = clip[0];
            PlayBGM(0);
        }
    }
    /// <summary>
    /// Maps a scene id to a track index. Ids 0 and 2 play track 0, 1 and 3 play track 1, 4 plays
    /// track 3, 5 plays track 2, 6 and 9 play track 4, 7 plays track 5 and 8 plays track 6. Any
    /// other id leaves the music as it is. For example, id 7 plays clip[5], which was loaded from
    /// sound/autumn.
    /// </summary>
    public static void PlayBGM(int senceid = 0)
    {
        if (senceid == 0)
        {
            PlayMusic(0);
        }
        else if (senceid==1)
        {
            PlayMusic(1);
        }else if (senceid == 2)
        {
            PlayMusic(0);
        }else if (senceid == 3)
        {
            PlayMusic(1);
        }else if (senceid == 4)
        {
            PlayMusic(3);
        }else if (senceid == 5)
        {
            PlayMusic(2);
        }
		else if (senceid == 6)
		{
			PlayMusic(4);
		}
		else if (senceid == 7)
		{
			PlayMusic(5);
		}
		else if (senceid == 8)
		{
			PlayMusic(6);
		}
		else if (senceid == 9)
		{
			PlayMusic(4);
		}
    }
	/// <summary>
	/// 播放背景音
	/// </summary>
	/// <param name="index">背景音索引</param>
	public static void PlayMusic(int index) {
        // With music off nothing changes, not even curClipIndex, so a track requested while muted
        // is not remembered. ChangeMusicEnable later resumes the last track chosen while music was
        // on.
        if (isMusicEnable)
        {
            if (curClipIndex != index)
            {
                curClipIndex = index;
                _backMusicSource.clip = (clip[curClipIndex]);
            }
            _backMusicSource.Play();
        }
    }
	/// <summary>
	/// 播放音乐
	/// </summary>
	/// <param name="soundPath">音乐的路径</param>
	public static void PlaySound(string soundPath) {
        // The clip is loaded from a Resources-relative path on each call, and PlayOneShot lets it
        // overlap any effect already playing on the shared source.
        if (isSoundEnable)
        {
            AudioClip audioClip = Resources.Load(soundPath) as AudioClip;
            _SoundSource.PlayOneShot(audioClip);
        }
    }
	/// <summary>
	/// 在固定时间后开始播放
	/// </summary>
	/// <param name="delay">延迟时间</param>
	/// <param name="type">音乐枚举</param>
	/// <param name="condData">附加数据</param>
	/// <returns></returns>
    public static IEnumerator PlaySoundWithEvent(float delay, SoundEvent type, int condData= -1)
    {
        // This overload only has an effect when run through StartCoroutine. It waits delay seconds
        // of scaled time and then calls the immediate overload, so the sound flag is checked when
        // the sound plays, not when it is scheduled.
        yield return new WaitForSeconds(delay);
        PlaySoundWithEvent(type, condData);
    }
	/// <summary>
	/// event事件集合注册，用于全项目调用此方法及可触发相应声音的播放
	/// </summary>
	/// <param name="type"></param>
	/// <param name="condData"></param>
	public static void PlaySoundWithEvent(SoundEvent type, int condData = -1)
    {
        if (isSoundEnable)
        {
            // Each case appends a file name to this prefix, giving a path relative to a Resources
            // folder with no extension.
            String s = "sound/";
            switch ((int)type)
            {
                case (int)SoundEvent.back: s += ("back"); break;//通用  -返回
                case (int)SoundEvent.clickBtn: s += ("botton"); break;//通用  -点击按钮
                case (int)SoundEvent.classicMatchFinish: s += ("findfinish"); break;//经典赛   -完成匹配
                case (int)SoundEvent.classicMatching: s += ("findopponent"); break;//经典赛   -匹配中
                case (int)SoundEvent.classicMatchBegin: s += ("findingbegin"); break;//经典赛   -开始匹配
                case (int)SoundEvent.borderFlyIn: s += ("jump-back"); break;//通用 -本地飞入1
                case (int)SoundEvent.borderFlyOut: s += ("jump-to"); break;    //通用  -本地飞出
                case (int)SoundEvent.reward: s += ("reward"); break;//通用  -领奖励
                case (int)SoundEvent.finishAndWin: s += ("piglevelwin"); break;//训练赛    -通关胜利
                case (int)SoundEvent.finish: s += ("finish"); break;//训练赛     -通关结束
                case (int)SoundEvent.finishAndLose: s += ("lose"); break;//训练赛    -通关失败
                case (int)SoundEvent.compeleteOnmeMission: s += ("win_1"); break;//训练赛   -完成一个任务
                case (int)SoundEvent.compeleteAllMissions: s += ("completetask"); break;//训练赛    -完成所有任务
                case (int)SoundEvent.winTrainCup: s += ("cupwin"); break;// 训练赛     -胜利奖杯
                case (int)SoundEvent.classicCupAppear: s += ("cupappear"); break;//经典赛     -出现收奖杯
                case (int)SoundEvent.classicCupCollect: s += ("cupcollect"); break;// 经典赛     -收集奖杯
                // condData picks the clip by number. A condData of 10 gives sound/point10_male,
                // while the default of -1 gives sound/point-1_male.
                case (int)SoundEvent.getArrowPoints: s += ("point" + condData + "_male"); break;// 经典赛     -出现命中d分   
                case (int)SoundEvent.classicWin: s += ("you_win_male"); break;// 经典赛     -你赢了
                case (int)SoundEvent.classicLose: s += ("you_lose_male"); break;// 经典赛     -你输了
                case (int)SoundEvent.collectACoin: s += ("Coin"); break;// 商店/erzoon  -收集金币
                case (int)SoundEvent.goNextSence: s += ("bottonA"); break;// 训练赛/社交  -去下一个场景     
                case (int)SoundEvent.backNextSence: s += ("bottonB"); break;// 训练赛/社交  -返回上一个场景
                case (int)SoundEvent.sliderItem: s += ("Slide"); break;// 训练赛/社交/erzoon  -滑动item
                case (int)SoundEvent.ready: s += ("ready"); break;// 训练赛  -准备
                case (int)SoundEvent.go: s += ("go"); break;// 训练赛  -开始吧
                case (int)SoundEvent.arrowShot: s += ("Arrow Shot"); break;// 训练赛  -射箭
                case (int)SoundEvent.arrowShotPerf: s += ("Arrow Shot2"); break;//通用  -出现弓箭的延时音效
                case (int)SoundEvent.clickPanel: s += ("click_1"); break;//通用  -点击panel
                case (int)SoundEvent.clickItem: s += ("click_2"); break;//通用  -点击item
                case (int)SoundEvent.sale: s += ("sale"); break;//商店  -里面购买物品后的购买音效
                case (int)SoundEvent.speedUp: s += ("moveQuickly"); break;//商店  -点击加速
                case (int)SoundEvent.niceShoot:
                    // Random.Range with int arguments excludes the upper bound, so idx is 0 or 1
                    // and each of the two clips plays about half the time.
                    int idx = UnityEngine.Random.Range(0,2);
                    if (idx == 0)
                    {
                        s += ("niceshoot");
                    }
                    else
                    {
                        s += ("niceshoot2");
                    }
                  
                    break;
                case (int)SoundEvent.applause: s += ("applause"); break;//通用  -鼓掌
                case (int)SoundEvent.huanhu: s += ("huanhu"); break;//通用  -欢呼
                case (int)SoundEvent.missTarget: s += ("shootmiss"); break;//通用  -脱靶

                case (int)SoundEvent.failfinish: s += ("failfinish"); break;//通用  -失败结算
                case (int)SoundEvent.heartbeat: s += ("heartbeat"); break;//训练赛  -心跳

                case (int)SoundEvent.cutdown: s+=("cutdown");break;   //倒计时
                case (int)SoundEvent.unlock: s+=("unlock");break;     //经典赛开始界面
                case (int)SoundEvent.excting: s += ("excting"); break;     //经典赛监听促进进度时声音
                case (int)SoundEvent.hitBalloon: s += ("hitBallon"); break;     //击中气球爆炸声
                case (int)SoundEvent.hitBoli: s += ("hitBoli"); break;     //击中玻璃爆炸声
                case (int)SoundEvent.hitError: s += ("hitError"); break;     //射中银币

                case (int)SoundEvent.changegift: s += ("changegift"); break;     //装备礼物图标切换为角色图标时播放的音效
             
                case (int)SoundEvent.hitGround: s += ("hitGround"); break;     //击落地面东西音效
                case (int)SoundEvent.pig: s +=("pig");break;  
	            case (int)SoundEvent.bear: s +=("bear");break;  
	            case (int)SoundEvent.chicken: s +=("chicken"); break; 
	            case (int)SoundEvent.eagle: s +=("eagle"); break;  
	            case (int)SoundEvent.rabbit: s +=("rabbit"); break;  

	            case (int)SoundEvent.fruitShot: s +=("fruitShot"); break;  //集火并屏蔽射箭声音
	            case (int)SoundEvent.smallFruitShot: s+=("smallFruitShot");break;  //小怪物发火力球音效

                case (int)SoundEvent.ban: s+=("ban");break;                   //红人榜屏蔽某人的声音
                case (int)SoundEvent.arrive: s += ("arrive"); break;             //victory界面为了同步"you arrived"这句话的声音

                case (int)SoundEvent.leagueUpdate: s+=("leagueUpdate");break;           //最强王座界面排名爬升
                case (int)SoundEvent.leagueRankup: s+=("leaguerankup");break;          //升杯杯

                case (int)SoundEvent.showFace: s+=("Plop"); break;    //颜色透明度变为1的时候显示的声音

                case (int)SoundEvent.openchest: s+=("chestopen");break;             //打开宝箱
                case (int)SoundEvent.drawcard: s+=("drawcard");break;             //抽卡
                case (int)SoundEvent.chestappear: s+=("chestappear");break;
                case (int)SoundEvent.cardlevup: s+=("leaguerankup");break;
                case (int)SoundEvent.spin: s+=("spin");break;
                    // Every SoundEvent value has its own case, so only an int outside the enum
                    // that has been cast to SoundEvent reaches this fallback.
                    default: s += ("back"); break;//通用  -返回
            }
            AudioClip audioClip = Resources.Load(s) as AudioClip;
            _SoundSource.PlayOneShot(audioClip);
        }
    }
    public static void StopMusic()
    {
        // curClipIndex is left unchanged, so PlayMusic with the same index, or ChangeMusicEnable,
        // can start the same track again.
        if (_backMusicSource.isPlaying)
        {
            _backMusicSource.Stop();
        }
    }
    public static void StopSound()
    {
        if (_SoundSource.isPlaying)
        {
            _SoundSource.Stop();
        }
    }
    /** 切换声音开关 **/
    public static void ChangeSoundEnable()
    {
        // enableInt ends up as the new state. Switching off stops the current effects and writes
        // 0, switching on writes 1, and Save flushes the value so that InitSoundInfo reads it on
        // the next launch.
        int enableInt = 1;
        if (isSoundEnable)
        {
            StopSound();
            enableInt = 0;
        }
        isSoundEnable = !isSoundEnable;
        PlayerPrefs.SetInt("isSoundEnable",enableInt);
        PlayerPrefs.Save();
    }
    /** 切换音乐开关 **/
    public static void ChangeMusicEnable()
    {
        int enableInt = 1;
        // Unlike the sound toggle, the flag flips first and its new value picks the branch. Off
        // stops the track and writes 0. On replays curClipIndex, which PlayMusic now allows
        // because the flag is already true.
        isMusicEnable = !isMusicEnable;
        if (!isMusicEnable)
        {
            StopMusic();
            enableInt = 0;
        }
        else
        {
            PlayMusic(curClipIndex);
        }
        PlayerPrefs.SetInt("isMusicEnable",enableInt);
        PlayerPrefs.Save();
    }
}
