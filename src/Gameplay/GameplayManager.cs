/*
 * Runs one mission from map load to victory or defeat, and moves between missions. Start loads the
 * map prefab and its data, OnReadMissionDataDone fills the UI, and StartWave schedules timed enemy
 * spawns as MovementEffects coroutines. The last spawn of each wave either schedules the next-wave
 * button, whose countdown starts the next wave on its own and shrinks an early-start gold bonus,
 * or, in the final wave, arms the victory check that Update polls. Wave, health, gold and
 * game-over state live in the shared GameData singleton. Restart and next-mission calls return
 * pooled units to their spawners before the cloud transition opens again.
 */
using System.Collections.Generic;
using DG.Tweening;
using Message;
using MovementEffects;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Gameplay
{
    using Spawners;
    using Unit.Enemy;
    using Map;
    using Data;
    using Constant;
    using Unit.Bullet;
    using Unit.Explosion;
    using Unit.Item;

    public class GameplayManager : SingletonMonoBehaviour<GameplayManager>
    {
        /// <summary>
        /// Item popup, reloaded on start and again whenever PushObjects resets the scene.
        /// </summary>
        public MoreItemPopupController moreItem;

        /// <summary>
        /// Stars earned on victory, from 1 to 3, chosen by remaining health.
        /// </summary>
        private int starRate;

        /// <summary>
        /// Gems collected this attempt; added to the player's total on victory and on defeat, and
        /// zeroed by PushObjects.
        /// </summary>
        public int gemEarned;
        /// <summary>
        /// Set once the final enemy of the final wave has spawned; victory is only checked after
        /// that.
        /// </summary>
        private bool isLastEnemyActived;

        /// <summary>
        /// Starts true so the first wave can begin. StartWave clears it and ShowButtonStartWave
        /// sets it again, which blocks a second start of the same wave.
        /// </summary>
        private bool isReadyToStartWave = true;
        /// <summary>
        /// Gold granted for starting a wave early; starts at the countdown length in whole seconds
        /// and drops by one each second.
        /// </summary>
        public int earlyGoldBonus;

        private void Start()
        {
            ApplicationEvent.ReadData.ReadMissionDataDone.AddListener(OnReadMissionDataDone);
            SingletonMonoBehaviour<MessageManager>.Instance.AddListener<ChangeGoldMessage>(HandleChangeGoldMessage);
            // The map prefab for the current MapId is created and placed at the origin before its
            // data is read.
            GameObject temp = GetMap(Singleton<GameData>.Instance.MapId);
            temp.transform.position = Vector3.zero;
            ReadMapData.ReadMapByID(Singleton<GameData>.Instance.MapId);
            moreItem.Reload();
        }

        private void OnDestroy()
        {
            ApplicationEvent.ReadData.ReadMissionDataDone.RemoveListener(OnReadMissionDataDone);
        }

        private GameObject GetMap(int id)
        {
            // Loads the prefab from Resources by this id's path and instantiates it; an asset of
            // another type makes the cast throw.
            return (GameObject) Instantiate(Resources.Load(PrefabPath.Map(id)));
        }

        private void OnReadMissionDataDone()
        {
            // Shown numbers are one-based while MapId and CurrentWave are zero-based, so each gets
            // +1.
            UIManager.Instance.SetTextMissionName(Singleton<GameData>.Instance.MapId + 1);
            UIManager.Instance.SetTextWaveStatus(
                Singleton<GameData>.Instance.CurrentWave + 1,
                Singleton<GameData>.Instance.TotalWave);
            UIManager.Instance.SetHealthStatus(Singleton<GameData>.Instance.CurrentHealth,
                Singleton<GameData>.Instance.TotalHealth);
            UIManager.Instance.SetCrystal(Singleton<GameData>.Instance.Gold);
            Singleton<GameData>.Instance.ResetMission();
            SingletonMonoBehaviour<UnitParameterManager>.Instance.ReadMainTowerData();
        }

        private void Update()
        {
            UpdateVictory();
        }

        private void UpdateVictory()
        {
            // Polled every frame. Testing IsGameOver and then setting it makes victory fire once,
            // and a defeat already recorded blocks it.
            if (isLastEnemyActived
                && Singleton<GameData>.Instance.NumberOfEnemyActive <= 0
                && !Singleton<GameData>.Instance.IsGameOver)
            {
                OnVictory();
                Singleton<GameData>.Instance.IsGameOver = true;
            }
        }

        public void OnEnemyCompletedMission()
        {
            Singleton<GameData>.Instance.CurrentHealth -= 1;
            UIManager.Instance.SetHealthStatus(
                Singleton<GameData>.Instance.CurrentHealth);
            // Defeat fires only when health lands exactly on 0, and IsGameOver stops it from
            // firing twice; the device vibrates on every leak, even after the game ends.
            if ((Singleton<GameData>.Instance.CurrentHealth == 0) 
                && (!Singleton<GameData>.Instance.IsGameOver))
            {
                OnDefeat();
                Singleton<GameData>.Instance.IsGameOver = true;
            }

            Handheld.Vibrate();
        }

        private void OnDefeat()
        {
            // A time scale of 0 freezes scaled time while the defeat board is shown; PushObjects
            // sets it back to 1.
            Time.timeScale = 0;
            // Gems found during a lost attempt are still kept.
            Singleton<UserData>.Instance.Gem += gemEarned;
            UIManager.Instance.ShowDefeatBoard();
            ApplicationEvent.BackgroundMusic.Stop.Invoke();
            
            ManagerAdsInGame.controls.ShowAdmobInterstitial();
        }

        private void OnVictory()
        {
             Singleton<UserData>.Instance.Gem += gemEarned;
             // Thresholds are tested from the highest down: with rate3Star 18, rate2Star 10 and 12
             // health left, the first test fails and the second gives 2 stars.
             if (Singleton<GameData>.Instance.CurrentHealth >= Singleton<GameData>.Instance.rate3Star)
             {
                 starRate = 3;
             }
             else if (Singleton<GameData>.Instance.CurrentHealth >= Singleton<GameData>.Instance.rate2Star)
             {
                 starRate = 2;
             }
             else
             {
                 starRate = 1;
             }

             // The star count is cast straight to MissionState, so the enum member with that
             // numeric value is stored for this map.
             Singleton<UserData>.Instance.SetMissionState(
                Singleton<GameData>.Instance.MapId, (MissionState) starRate);

            // From map 19 on there is no next mission to unlock; a next mission that is still
            // locked becomes Zero, while one already played keeps its state.
            if (((Singleton<GameData>.Instance.MapId) < 19)
                && (Singleton<UserData>.Instance.UserDataMission.Data[Singleton<GameData>.Instance.MapId + 1]
                    == MissionState.Lock))
            {
                Singleton<UserData>.Instance.SetMissionState(
                    Singleton<GameData>.Instance.MapId + 1, MissionState.Zero);
            }

            SingletonMonoBehaviour<UserDataManager>.Instance.WriteMissionData();
            UIManager.Instance.ShowVictoryBoard(starRate);
            ApplicationEvent.BackgroundMusic.Stop.Invoke();
            
            ManagerAdsInGame.controls.ShowAdmobInterstitial();
        }

        public void StartWave()
        {
            // Ignored unless this is the first wave or the previous wave's button is showing.
            if (isReadyToStartWave)
            {
                // Directors are hidden while a wave runs; OpenCloud turns them back on after a
                // reset.
                MapController.Instance.TurnDirector(false);
                
                // CurrentWave advances before the lookup, so the spawn list is for the new wave.
                int nextWave = ++Singleton<GameData>.Instance.CurrentWave;

                UIManager.Instance.SetTextWaveStatus(nextWave+1);

                List<EnemyStartInfo> infos =
                    Singleton<GameData>.Instance.GetListEnemyStartInfoByWave(
                        Singleton<GameData>.Instance.CurrentWave);

                // One coroutine per enemy, each waiting its own delay from now; info.time is in
                // milliseconds, so 2500 becomes a 2.5 s wait.
                for (int i = 0; i < infos.Count; i++)
                {
                    EnemyStartInfo info = infos[i];
                    bool isLastEnemyInWave;
                    // Only the last entry in the list is flagged. With an empty list nothing is
                    // flagged, so no follow-up is scheduled for that wave.
                    if (i + 1 == infos.Count)
                    {
                        isLastEnemyInWave = true;
                    }
                    else
                    {
                        isLastEnemyInWave = false;
                    }

                    // Spawns, button delays and countdowns all share the "IESpawnEnemy" tag, so
                    // RestartMission kills them all with one call.
                    Timing.RunCoroutine(
                        IESpawnEnemy(info.id, info.time/1000f, isLastEnemyInWave)
                        , Segment.Update, "IESpawnEnemy");
                }

                UIManager.Instance.buttonStartWave.SetActive(false);
                isReadyToStartWave = false;
                // Stops the bonus countdown, so the value the button reads right after stays
                // fixed.
                CancelInvoke("DecreaseGoldBonus");
            }
        }

        private IEnumerator<float> IESpawnEnemy(
            int id, float delayTime, bool isLastEnemyInWave)
        {
            yield return Timing.WaitForSeconds(delayTime);
            EnemyController enemy =
                SingletonMonoBehaviour<EnemySpawner>.Instance.GetEnemy(id);
            enemy.Init();

            // The follow-up is keyed to the last enemy spawning, not dying. With TotalWave 5, wave
            // index 4 arms the victory check, and indexes 0 to 3 schedule the next-wave button.
            if (isLastEnemyInWave)
            {
                if (Singleton<GameData>.Instance.CurrentWave
                    == Singleton<GameData>.Instance.TotalWave-1)
                {
                    OnLastEnemyInMission();
                }
                else
                {
                    OnLastEnemyInWave();
                }
            }
        }

        private IEnumerator<float> IEStartWave(float delayTime)
        {
            // An early start has already begun the wave that this countdown was for.
            int wave = Singleton<GameData>.Instance.CurrentWave;
            yield return Timing.WaitForSeconds(delayTime);
            if (wave == Singleton<GameData>.Instance.CurrentWave) StartWave();
        }

        private void ShowButtonStartWave()
        {
            UIManager.Instance.buttonStartWave.SetActive(true);
            // The countdown is the auto-start time minus the delay already spent before the button
            // appeared: with 20000 ms and 5000 ms, the wave starts 15 s after the button shows, 20
            // s after the last spawn.
            float time = 
                (Singleton<GameData>.Instance.TimeAutoNextWave-
                 Singleton<GameData>.Instance.TimeShowButtonNextWave)/ 1000f;
            // In that example the bonus starts at 15, and DecreaseGoldBonus lowers it once per
            // second from one second on, so a click after 4 s pays 11.
            earlyGoldBonus = (int) time;
            InvokeRepeating("DecreaseGoldBonus", 1f, 1f);
            Timing.RunCoroutine(IEStartWave(time), Segment.Update, "IESpawnEnemy");
            isReadyToStartWave = true;
        }

        private IEnumerator<float> IEShowButtonStartWave(float delayTime)
        {
            yield return Timing.WaitForSeconds(delayTime);
            ShowButtonStartWave();
        }

        public void OnLastEnemyInWave()
        {
          // The button appears TimeShowButtonNextWave milliseconds after the wave's last spawn.
          Timing.RunCoroutine(
                    IEShowButtonStartWave(
                    Singleton<GameData>.Instance.
                        TimeShowButtonNextWave/1000f), Segment.Update, "IESpawnEnemy");
        }

        private void OnLastEnemyInMission()
        {
            isLastEnemyActived = true;
        }

        private void DecreaseGoldBonus()
        {
            // Floors the bonus at 0, so a late click pays nothing.
            if (earlyGoldBonus > 0) earlyGoldBonus--;
        }


        private bool HandleChangeGoldMessage(BaseMessage msg)
        {
            // Only ChangeGoldMessage is registered to this handler in Start; gold is added as
            // given, so a negative value lowers gold.
            ChangeGoldMessage message = msg as ChangeGoldMessage;
            Singleton<GameData>.Instance.Gold += message.gold;
            Debug.Log(message.gold);
            UIManager.Instance.SetCrystal(Singleton<GameData>.Instance.Gold);
            return true;
        }

        public void LoadWorldMap()
        {
            SceneManager.LoadScene(SceneName.WorldMap);
        }

        public void RestartMission()
        {
            // Kills every pending spawn, button delay and auto-start countdown before the same
            // mission's data is read again.
            Timing.KillCoroutines("IESpawnEnemy");
            isReadyToStartWave = true;
            // Clears the victory arming, so the new attempt is not judged by the old attempt's
            // final spawn.
            isLastEnemyActived = false;
            ReadMapData.ReadMapByID(Singleton<GameData>.Instance.MapId);
            UIManager.Instance.Reset();
            // PushObjects also runs inside OpenCloud, which waits for that pass to finish before
            // the transition opens.
            Timing.RunCoroutine(PushObjects(), Segment.SlowUpdate);
            Timing.RunCoroutine(OpenCloud(), Segment.SlowUpdate);
        }

        public void NextMission()
        {
            Singleton<GameData>.Instance.ClearListEnemy();
            isLastEnemyActived = false;
            // MapId advances first, so HandleNewMap and ReadMapByID both use the next mission's
            // id.
            Singleton<GameData>.Instance.MapId++;
            Timing.RunCoroutine(HandleNewMap(), Segment.SlowUpdate);
            ReadMapData.ReadMapByID(Singleton<GameData>.Instance.MapId);
            isReadyToStartWave = true;
            isLastEnemyActived = false;
            UIManager.Instance.Reset();
            Timing.RunCoroutine(PushObjects(), Segment.SlowUpdate);
            Timing.RunCoroutine(OpenCloud(), Segment.SlowUpdate);
        }

        private IEnumerator<float> PushObjects()
        {
           TowerPointController[] tpc = FindObjectsOfType<TowerPointController>();
            Timing.KillCoroutines("tpc");
            for (int i = 0; i < tpc.Length; i++)
            {
                // Towers are returned only from points holding an active tower, and only those
                // points get Reset2.
                if (tpc[i].tower && tpc[i].tower.isActiveAndEnabled)
                {
                    TowerSpawner.Instance.PushTower(tpc[i].tower);
                    tpc[i].Reset2();
                }
            }

            // FindObjectsOfType returns only active objects, so every active enemy, bullet,
            // explosion and item goes back to its spawner; explosions and items are reset first.
            EnemyController[] enemy = FindObjectsOfType<EnemyController>();
            for (int i = 0; i < enemy.Length; i++)
            {
                EnemySpawner.Instance.PushEnemy(enemy[i]);
            }

            BaseBullet[] bullet = FindObjectsOfType<BaseBullet>();
            for (int i = 0; i < bullet.Length; i++)
            {
                BulletSpawner.Instance.PushBullet(bullet[i]);
            }

            BaseExplosion[] explode = FindObjectsOfType<BaseExplosion>();
            for (int i = 0; i < explode.Length; i++)
            {
                explode[i].Reset2();
                ExplosionSpawner.Instance.PushExplosion(explode[i]);
            }

            BaseItem[] item = FindObjectsOfType<BaseItem>();
            for (int i = 0; i < item.Length; i++)
            {
                item[i].Reset();
                ItemSpawner.Instance.PushItem(item[i]);
            }

            moreItem.Reload();

            gemEarned = 0;
            earlyGoldBonus = 0;

            // Undoes the freeze set by OnDefeat before the mission state is reset.
            Time.timeScale = 1;
            Singleton<GameData>.Instance.ResetMission();
            // A single yield lets OpenCloud await this pass with WaitUntilDone.
            yield return 0;
        }

        private IEnumerator<float> HandleNewMap()
        {
            // The current map is found by its "map" tag and destroyed; the replacement is parented
            // under this manager at the origin.
            GameObject oldMap = GameObject.FindGameObjectWithTag("map");
            Destroy(oldMap);
            GameObject temp = GetMap(Singleton<GameData>.Instance.MapId);
            temp.transform.parent = transform;
            temp.transform.position = Vector3.zero;
            yield return 0;
        }

        IEnumerator<float> OpenCloud()
        {
            // Waits for its own cleanup pass, then opens the transition, and after one second
            // re-enables the directors that StartWave hid.
            yield return Timing.WaitUntilDone(PushObjects());
            ChangeSceneEffect.Instance.OpenCloud();
            yield return Timing.WaitForSeconds(1);
            MapController.Instance.TurnDirector(true);
        }
    }
}
