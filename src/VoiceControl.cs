/*
 * Queues pilot radio calls and plays them one at a time as subtitle text and, when enabled, as a
 * chain of recorded clips. playMessage only appends to a buffer. Update starts the next unplayed
 * entry once the previous message's display time has run out, folding later calls from the same
 * flight into it. playVoice builds the clip sequence and label, then sets radioMessage, which
 * blocks further entries, and a lifetime of the clips' total length plus slack, after which Update
 * clears the labels. The buffer is emptied only once every entry has been consumed and nothing is
 * showing.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class VoiceControl : MonoBehaviour
{
    public TextMesh[] labelBoxes;
    public PilotVoice[] numberClips;
    public PilotVoice[] radioClips;
    public PilotVoice[] companyClips;
    public AudioClip[] radioHeavy;
    /// <summary>
    /// Set when audio starts, and cleared only when the message lifetime expires, not when the last
    /// clip ends.
    /// </summary>
    public bool isTalking;
    private string radioMessage;
    private float radioMessageTime;
    private float radioMessageLife;
    private RadioMessage[] messageList;
    private AudioSource voiceChn;
    private AudioSource hashChn;
    /// <summary>
    /// Entries are never removed one by one: voiceIndex walks the list, and the whole list is
    /// cleared once it has been passed.
    /// </summary>
    private System.Collections.Generic.List<VoiceBuffer> voiceBuffer;
    private int voiceIndex;
    public VoiceControl()
    {
        radioMessage = string.Empty;
        voiceBuffer = new System.Collections.Generic.List<VoiceBuffer>();
    }
    
    public virtual void Start()
    {
        object[] components = gameObject.GetComponents(typeof(AudioSource));
        for (int i = 0; i < components.Length; i++)
        {
            AudioSource tSound = (AudioSource)components[i];
            // Channels are told apart by priority: 128 carries speech clips and 129 the background
            // radio noise.
            if (tSound.priority == 128)
                voiceChn = tSound;
            if (tSound.priority == 129)
                hashChn = tSound;
        }
        for (int i = 0; i < labelBoxes.Length; i++)
            labelBoxes[i].richText = true;
        voiceBuffer.Clear();
        startMessages();
    }
    
    public virtual void Update()
    {
        // Only one message shows at a time; radioMessage stays non-empty until its lifetime ends.
        if (radioMessage.Length == 0 && voiceIndex < voiceBuffer.Count)
        {
            if (!voiceBuffer[voiceIndex].played)
            {
                // Later unplayed calls from the same flight overwrite this entry and are marked
                // played, so only the latest one is heard. Example: the buffer [A final, B taxi, A
                // going around] at index 0 plays A going around, then B, and skips the third
                // entry.
                for (int j = voiceIndex + 1; j < voiceBuffer.Count; j++)
                    if (!voiceBuffer[j].played && voiceBuffer[j].flight == voiceBuffer[voiceIndex].flight)
                    {
                        voiceBuffer[voiceIndex].isHeavy = voiceBuffer[j].isHeavy;
                        voiceBuffer[voiceIndex].voice = voiceBuffer[j].voice;
                        voiceBuffer[voiceIndex].company = voiceBuffer[j].company;
                        voiceBuffer[voiceIndex].flight = voiceBuffer[j].flight;
                        voiceBuffer[voiceIndex].message = voiceBuffer[j].message;
                        voiceBuffer[j].played = true;
                    }
                // The coroutine runs up to its first wait at once, so radioMessage is already set
                // when the next frame checks it.
                StartCoroutine(playVoice(voiceBuffer[voiceIndex].isHeavy, voiceBuffer[voiceIndex].voice, voiceBuffer[voiceIndex].company, voiceBuffer[voiceIndex].flight, voiceBuffer[voiceIndex].message));
            }
            voiceIndex++;
        }
        else
        {
            // Reached when everything queued has been consumed and nothing is showing; resetting
            // here keeps the list from growing.
            if ((radioMessage.Length == 0) && (voiceBuffer.Count > 0))
            {
                voiceBuffer.Clear();
                voiceIndex = 0;
            }
        }
        if (radioMessage.Length > 0)
        {
            radioMessageTime += Time.deltaTime;
            if (radioMessageTime > radioMessageLife)
            {
                radioMessage = string.Empty;
                for (int i = 0; i < labelBoxes.Length; i++)
                    labelBoxes[i].text = string.Empty;
                isTalking = false;
            }
        }
    }
    
    /// <summary>
    /// The result indexes radioClips, companyClips, numberClips and radioHeavy alike in playVoice,
    /// so those arrays need at least as many entries as numberClips.
    /// </summary>
    public virtual int getVoice()
    {
        if (numberClips == null || numberClips.Length <= 1)
            return 0;
        return UnityEngine.Random.Range(0, numberClips.Length);
    }
    
    public virtual void playMessage(bool tHeavy, int voice, int company, string flight, int messageIndex)
    {
        voiceBuffer.Add(new VoiceBuffer(tHeavy, voice, company, flight, messageIndex));
    }
    
    private IEnumerator playVoice(bool tHeavy, int voice, int company, string flight, int messageIndex)
    {
        float clipTime = 2;
        string label = string.Empty;
        AudioClip[] audioList = null;
        // Any fast-forward is cancelled whenever a call is played.
        if (Time.timeScale > 1)
            Time.timeScale = 1;
        if (radioClips.Length > 0)
        {
            // Seven slots: company name, four digits, an optional heavy word and the message, or
            // the message first when idOnFinal is set. Null slots are skipped at playback.
            audioList = new AudioClip[7];
            int digit = 0;
            if (messageList[messageIndex].idOnFinal)
            {
                audioList[0] = radioClips[voice].voice[messageIndex];
                clipTime += audioList[0].length;
                // A company index beyond the recorded names leaves the slot empty instead of
                // throwing.
                if (company < companyClips[voice].voice.Length)
                    audioList[1] = companyClips[voice].voice[company];
                else
                    audioList[1] = null;
                if (audioList[1] != null)
                    clipTime += audioList[1].length;
                for (int i = 3; i < 7; i++)
                {
                    // Characters 3 to 6 of flight are spoken as single digits, so flight needs at
                    // least seven characters with digits there, or Substring or int.Parse throws.
                    // For example, with 0472 in those places it speaks zero, four, seven, two.
                    digit = int.Parse(flight.Substring(i, 1));
                    audioList[i - 1] = numberClips[voice].voice[digit];
                    clipTime += audioList[i - 1].length;
                }
                label = messageList[messageIndex].messageText + " " + flight;
            }
            else
            {
                if (company < companyClips[voice].voice.Length)
                    audioList[0] = companyClips[voice].voice[company];
                else
                    audioList[0] = null;
                if (audioList[0] != null)
                    clipTime += audioList[0].length;
                for (int i = 3; i < 7; i++)
                {
                    digit = int.Parse(flight.Substring(i, 1));
                    audioList[i - 2] = numberClips[voice].voice[digit];
                    clipTime += audioList[i - 2].length;
                }
                if (tHeavy)
                {
                    audioList[5] = radioHeavy[voice];
                    clipTime += audioList[5].length;
                    // messageIndex selects the same entry in messageList and in each voice's radio
                    // clips, so both must be in the same order.
                    audioList[6] = radioClips[voice].voice[messageIndex];
                    clipTime += audioList[6].length;
                }
                else
                {
                    audioList[5] = radioClips[voice].voice[messageIndex];
                    clipTime += audioList[5].length;
                    audioList[6] = null;
                }
                label = flight + " " + messageList[messageIndex].messageText;
            }
        }
        else
        {
            if (messageList[messageIndex].idOnFinal)
                label = messageList[messageIndex].messageText + " " + flight;
            else
                label = flight + " " + messageList[messageIndex].messageText;
            // Without recordings the text stays up for a fixed 4 seconds.
            clipTime += 2;
        }
        // Resetting the timer and setting a non-empty label is what holds back the next queued
        // call in Update.
        radioMessageTime = 0;
        radioMessageLife = clipTime;
        radioMessage = label;
        if (MainVars.pilotSubtitles)
        {
            for (int i = 0; i < labelBoxes.Length; i++)
                labelBoxes[i].text = label;
        }
        if (MainVars.pilotVoices && radioClips.Length > 0)
        {
            isTalking = true;
            // The noise channel plays under the whole sequence. Each clip replaces the previous
            // one on the voice channel and is waited out before the next.
            hashChn.Play();
            for (int i = 0; i < audioList.Length; i++)
            {
                if (audioList[i] != null)
                {
                    voiceChn.Stop();
                    voiceChn.clip = audioList[i];
                    voiceChn.Play();
                    yield return new WaitForSeconds(audioList[i].length);
                }
            }
            hashChn.Stop();
        }
    }
    
    private void startMessages()
    {
        // Sixteen calls indexed by position, each with three language texts; every entry here
        // passes false as its last argument.
        messageList = new RadioMessage[16];
        messageList[0] = new RadioMessage(0, "IS ON FINAL", "NA FINAL", "EN LA FINAL", false);
        messageList[1] = new RadioMessage(1, "IS GOING AROUND", "ARREMETENDO", "ARREMETIENDO", false);
        messageList[2] = new RadioMessage(2, "REQUEST TAXI TO THE GATE", "SOLICITA TAXI PARA O PATIO", "SOLICITA TAXI PARA EL PATIO", false);
        messageList[3] = new RadioMessage(3, "READY FOR PUSHBACK", "PRONTO PARA O PUSHBACK", "LISTO PARA EL PUSHBACK", false);
        messageList[4] = new RadioMessage(4, "READY TO TAXI", "PRONTO PARA O TAXI", "LISTO PARA EL TAXI", false);
        messageList[5] = new RadioMessage(5, "READY FOR TAKEOFF", "PRONTO PARA DECOLAGEM", "LISTO PARA EL DESPEGUE", false);
        messageList[6] = new RadioMessage(6, "CLEARED FOR TAKE OFF", "LIVRE DECOLAGEM", "AUTORIZADO EL DESPEGUE", false);
        messageList[7] = new RadioMessage(7, "HOLD POSITION", "AGUARDANDO POSIÇÃO", "AGUARDAR EN POSICION", false);
        messageList[8] = new RadioMessage(8, "CONTINUE TAXI", "CONTINUANDO O TAXI", "CONTINUANDO EL TAXI", false);
        messageList[9] = new RadioMessage(9, "ROGER", "ENTENDIDO", "ENTENDIDO", false);
        messageList[10] = new RadioMessage(10, "CLEARED FOR PUSHBACK", "INICIANDO O PUSHBACK", "INICIANDO EL PUSHBACK", false);
        messageList[11] = new RadioMessage(11, "TAXI TO THE GATES", "TAXIANDO PARA O PATIO", "TAXEANDO PARA EL PATIO", false);
        messageList[12] = new RadioMessage(12, "CANCEL TAKEOFF", "ABORTANDO DECOLAGEM", "ABORTANDO EL DESPEGUE", false);
        messageList[13] = new RadioMessage(13, "TAXI TO POSITION AND HOLD", "ALINHAR E MANTER", "ALINEAR Y ESPERAR", false);
        messageList[14] = new RadioMessage(14, "REQUEST TO CROSS RUNWAY", "SOLICITA CRUZAMENTO DA PISTA", "SOLICITA CRUZAMIENTO DE LA PISTA", false);
        messageList[15] = new RadioMessage(15, "CLEARED TO LAND", "LIVRE POUSO", "AUTORIZADO EL ATERRIZAJE", false);
    }
    
    public virtual void Main()
    {
    }
}
