/*
 * Moves the camera between preset settings for lobby, intro, play, clear, fail and test, and
 * shakes it on hits. ChangeCamera records the new state and starts the SetCamera coroutine.
 * SetCamera eases the field of view of every sub-camera from the current setting to the new one
 * and, for Intro and Play, slides the position toward the object given to SetTarget. The setting
 * reached becomes current, so the next change starts from it. Shake remembers a rest position and
 * runs ShakeCamera, which jitters around it and puts the camera back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviourSingleton<CameraController>
{
    [SerializeField] private CameraSetting lobby;    //로비
    [SerializeField] private CameraSetting intro;    //인트로
    [SerializeField] private CameraSetting play;     //게임
    [SerializeField] private CameraSetting clear;    //결과 - 클리어
    [SerializeField] private CameraSetting fail;     //결과 - 낙오
    [SerializeField] private CameraSetting test;     //테스트용

    [SerializeField] private bool useTest;            //테스트 사용여부

    [SerializeField] private Camera[] subCameraList;
    [SerializeField] private Vector3 rotate;

    //카매라 쉐이크 강도나 시간
    [SerializeField] private float shakeAmount;       //흔들림의 강도
    [SerializeField] private float shakeDuration;     //흔들림의 시간
    [SerializeField] private float shakeAmountBomb;   //폭탄 흔들림의 강도
    [SerializeField] private float shakeDurationBomb; //폭탄 흔들림의 시간

    [SerializeField] private float testTargetFOV;      //테스트시 변경될 FOV
    [SerializeField] private float testTargetFOVLerp;  //테스트시 변경될 FOV Lerp 값

    private bool startPlay;                            //플레이중 여부

    private GameObject target;                         //대상
    private CameraState state;                         //현재 카메라 상태
    private CameraSetting current;                     //현재 카메라에 사용중인 세팅 값
    private Coroutine changeCameraCo;                  //카메라 변경 코루틴
    private bool updateCamera;                         //카메라 변경 여부

    private bool shake;
    private Vector3 shakePos;                          //흔들림 전 위치
    private Coroutine shakeCo;
    private float initFOV;
    private bool changeFOV;

    /// <summary>
    /// Places the camera and saves the same pose into the play setting; the x angle is rounded up
    /// to a whole degree, so 29.3 becomes 30.
    /// </summary>
    public void ReadyPlay (Vector3 pos, Vector3 rotate)
    {
        //플레이 카메라가 대기상태가 되었을 때
        this.transform.position = pos;
        play.pos = pos;

        this.transform.eulerAngles = Vector3.zero;
        this.rotate = rotate;
        this.rotate.x = Mathf.Ceil(this.rotate.x);
        this.transform.eulerAngles = this.rotate;
        play.rotate = this.rotate;
    }

    public void StartPlay ()
    {
        //플레이 실제 진행
        startPlay = true;
    }

    public void SetTarget (GameObject target)
    {
        this.target = target;
    }

    public void ChangeCamera(CameraState state, bool immediately = false)
    {
        //카메라 변경
        if (this.current != null)
        {
            // When entering Play, the intro setting is overwritten: from current if the previous
            // state was Intro, otherwise with the play values. This transition itself reads only
            // current and play.
            if (state == CameraState.Play)
            {
                switch (this.state)
                {
                    case CameraState.Intro:
                        //시작
                        intro.pos = this.current.pos;
                        intro.rotate = this.current.rotate;
                        intro.fov = this.current.fov;
                        break;

                    default:
                        //lobby나 결과창에서 바로 가는 경우 - 가장 가능성이 낮음
                        intro.pos = play.pos;
                        intro.rotate = play.rotate;
                        intro.fov = play.fov;
                        break;
                }
            }
        }

        this.state = state;
        if (this.state == CameraState.Test)
        {
            this.useTest = true; 
        }

        // With immediately, an unfinished transition is stopped first. Without it, the earlier
        // coroutine keeps running alongside the new one, and changeCameraCo holds only the newest.
        if(immediately)
        {
            if(changeCameraCo != null)
            {
                StopCoroutine(changeCameraCo);
                changeCameraCo = null;
            }
        }

        this.changeFOV = false;
        changeCameraCo = StartCoroutine(SetCamera(
                () =>
                {
                    this.updateCamera = true;
                    changeCameraCo = null;
                }
                ));
    }

    private IEnumerator SetCamera(Action finish)
    {
        WaitForEndOfFrame endFrame = new WaitForEndOfFrame();
        Vector3 lerpTempV;

        float lerpTemp;

        float temp = 0.0f;

        // Lobby is the fallback for Lobby and for any state not listed below.
        CameraSetting setting = lobby;
        switch (this.state)
        {
            case CameraState.Intro:
                setting = intro;
                break;

            case CameraState.Play:
                setting = play;
                break;

            case CameraState.Clear:
                setting = clear;
                break;

            case CameraState.Fail:
                setting = fail;
                break;

            case CameraState.Test:
                setting = test;
                break;
        }

        // This local shadows the state field; 1 means the position is eased as well. For Intro and
        // Play, target must already have been set through SetTarget.
        int state = 0;
        Vector3 tempPos = Vector3.zero;
        switch (this.state)
        {
            case CameraState.Intro:
            case CameraState.Play:
                state = 1;
                tempPos = target.transform.position;
                break;

            case CameraState.Lobby:
                tempPos = Vector3.zero;
                break;
        }

        if (this.current != null)
        {
            temp = 0.0f;
            // temp advances by deltaTime divided by setting.time and is clamped to 1, so the last
            // pass lands exactly on the new values. With time 0.5 and 0.1 s frames it runs 0, 0.2,
            // 0.4 and on to 1.0, about six passes. A time of 0 makes the step infinite, so the
            // second pass is already at 1.
            while(temp <= 1.0f)
            { 
                lerpTemp = Mathf.Lerp(this.current.fov, setting.fov, temp);
                foreach (Camera cam in subCameraList)
                {
                    cam.fieldOfView = lerpTemp;
                }

                if(state == 1)
                {
                    // Starts from the stored current.pos, not from where the camera actually
                    // stands.
                    lerpTempV = Vector3.Lerp(this.current.pos, tempPos, temp);
                    this.transform.localPosition = lerpTempV;
                }

                yield return endFrame;

                // The last pass has drawn the target itself.
                if(temp >= 1.0f)
                {
                    break;
                }

                temp = Mathf.Min(temp + Time.deltaTime / setting.time, 1.0f);
            }
        }
        else
        {
            // With no current setting, Lerp with t = 1 yields setting.fov, so the FOV is set at
            // once and the position is left alone.
            lerpTemp = Mathf.Lerp(0.0f, setting.fov, 1.0f);
            foreach (Camera cam in subCameraList)
            {
                cam.fieldOfView = lerpTemp;
            }

            yield return endFrame;
        }

        // Stores the setting object itself, so later writes to its fields, as ReadyPlay and
        // ChangeCamera make, are seen through current.
        this.current = setting;
        if (finish != null)
        {
            finish();
        }

        yield break;
    }

    public void Shake (int mode = 0)
    {
        float tempAmount = 0.0f;
        float tempDuration = 0.0f;
        // Mode 0 is a normal hit; any other value uses the bomb strength and duration.
        if(mode == 0)
        {
            //일반 피격
            tempAmount = shakeAmount;
            tempDuration = shakeDuration;
        }
        else
        {
            //폭탄 피격
            tempAmount = shakeAmountBomb;
            tempDuration = shakeDurationBomb;
        }

        // A shake that is still running is stopped, and the new one starts from where it began.
        if (shake)
            StopCoroutine(shakeCo);
        else
            shakePos = this.transform.localPosition;

        shakeCo = StartCoroutine(ShakeCamera(tempAmount, tempDuration, () =>
        {

        }));
    } 

    private IEnumerator ShakeCamera(float amount, float duration, Action finish)
    {
        shake = true;
        WaitForEndOfFrame endFrame = new WaitForEndOfFrame();

        float temp = 0.0f;
        float amountTemp = amount;
        // The offset shrinks linearly to zero over duration: amount 0.2 and duration 0.5 give a
        // loss of 0.4 per second.
        float amountStep = amount / duration;

        int step = 0;
        int randomTemp = 0;

        Vector3 pos = shakePos;

        while(temp <= duration)
        {
            // Passes alternate: one only picks a direction, the next moves the camera, so the
            // offset changes every second frame. Integer Random.Range excludes 4, giving 0 to 3.
            // Cases 0 and 3 both move only right, making that direction twice as likely, and x
            // always moves right.
            switch (step)
            {
                case 0:
                    randomTemp = UnityEngine.Random.Range(0, 4);
                    step = 1;
                    break;

                case 1:
                    switch (randomTemp)
                    {
                        case 0:
                            this.transform.localPosition = new Vector3(pos.x + amountTemp, pos.y, pos.z);
                            break;

                        case 1:
                            this.transform.localPosition = new Vector3(pos.x + amountTemp, pos.y + amountTemp, pos.z);
                            break;

                        case 2:
                            this.transform.localPosition = new Vector3(pos.x + amountTemp, pos.y - amountTemp, pos.z);
                            break;

                        case 3:
                            this.transform.localPosition = new Vector3(pos.x + amountTemp, pos.y, pos.z);
                            break;
                    }

                    step = 0;
                    break;
            }

            yield return endFrame;
            temp += Time.deltaTime;
            amountTemp -= amountStep * Time.deltaTime;
            // Ends when the amplitude reaches zero or the time runs out, whichever is first, and
            // restores the rest position so no offset remains.
            if(amountTemp <= 0.0f || temp >= duration)
            {
                this.transform.localPosition = pos;
                shake = false;
                break;
            }
        }

        yield break;
    }
}
