/// <summary>
/// Extension coroutines that drive a legacy Animation clip forwards or backwards on real time
/// rather than scaled game time, so the clip still moves while the game is paused. Each frame they
/// measure elapsed real seconds and turn them into a normalised position on the clip. They then
/// sample the pose at that position and wait for the end of the frame. A caller must run them with
/// StartCoroutine. onComplete receives true once a non-looping clip has run its full length.
/// </summary>
static class AnimationExtensions  {
    public static System.Collections.IEnumerator Play (this UnityEngine. Animation animation, string clipName, bool useTimeScale, System.Action<bool> onComplete) {
        // With useTimeScale false the clip is advanced by hand from realtimeSinceStartup, so it
        // ignores Time.timeScale. With true it only calls Animation.Play, and the coroutine ends
        // at once without calling onComplete.
        if( !useTimeScale) {
            UnityEngine.AnimationState _currState = animation [clipName];
            bool isPlaying =  true;
            float _startTime =0;
            float _progressTime =0;
            float _timeAtLastFrame =0;
            float _timeAtCurrentFrame =0;
            float deltaTime=0;
            animation.Play (clipName);
            _timeAtLastFrame = UnityEngine.Time.realtimeSinceStartup;
            while (isPlaying) {
                _timeAtCurrentFrame = UnityEngine.Time.realtimeSinceStartup;
                deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
                _timeAtLastFrame = _timeAtCurrentFrame;
                _progressTime += deltaTime;
                // Progress is kept in seconds and divided by the clip length to get the normalised
                // time; 0.5 s into a 2 s clip samples at 0.25.
                _currState.normalizedTime = _progressTime / _currState.length ;
                animation.Sample ();
                // A looping clip resets progress to zero and never leaves the loop, so onComplete
                // is only reached for other wrap modes.
                if(_progressTime >= _currState.length) {
                    if(_currState.wrapMode != UnityEngine.WrapMode.Loop) {
                        isPlaying=false;
                    }
                    else{
                        _progressTime =0;
                    }
                    
                }

                yield return new UnityEngine.WaitForEndOfFrame();
            }

            yield return null;
            if(onComplete != null) onComplete(true);

        }
        else{
            animation.Play (clipName);
        }
    }

    public static System.Collections.IEnumerator Reverse (this UnityEngine. Animation animation, string clipName,bool useTimeScale, System.Action<bool> onComplete) {
        // Only the unscaled branch exists here; with useTimeScale true the coroutine yields
        // nothing and plays nothing.
        if( !useTimeScale) {
            UnityEngine.AnimationState _currState = animation [clipName];
            bool isPlaying = true;
            float _progressTime = 0F;
            float _timeAtLastFrame = 0F;
            float _timeAtCurrentFrame = 0F;
            float deltaTime = 0F;
            animation.Play (clipName);
            _timeAtLastFrame = UnityEngine.Time.realtimeSinceStartup;
            while (isPlaying) {
                _timeAtCurrentFrame = UnityEngine.Time.realtimeSinceStartup;
                deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
                _timeAtLastFrame = _timeAtCurrentFrame;
                _progressTime += deltaTime;
                animation.Play(clipName);
                // Normalised time counts down from 1 to 0. At 0.5 s into a 2 s clip it is 1 - 0.25
                // = 0.75.
                _currState.normalizedTime = 1.0F - _progressTime / _currState.length;
                animation.Sample();
                // Play, Sample and Stop in one step pose the object at the chosen time without
                // letting the animation advance on its own before the next frame.
                animation.Stop ();
                if(_progressTime >= _currState.length)
                { if(_currState.wrapMode != UnityEngine.WrapMode.Loop)
                    {isPlaying=false;}
                    else
                    {
                        _progressTime =0;
                    }
                }
                yield return new UnityEngine.WaitForEndOfFrame();
            }
            yield return null;
            if(onComplete != null) onComplete(true);
        }
    }
}
