using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;

// The client's side of the PHP game server: request() posts the command as JSON to
// config.ip/chongwu_php/index.php; the reply becomes cmd_res_<cmdid> and is published
// on publisher from a coroutine on the frame loop, never inside request().
public class PhpManager : MonoBehaviour
{
	public static Publisher publisher = new Publisher();
	static PhpManager owner;

	public static void request(CMD_BASIC cmd)
	{
		if (!owner) {
			GameObject go = new GameObject("PhpManager");
			owner = go.AddComponent<PhpManager>();
		}
		owner.StartCoroutine(owner.send(cmd));
	}

	IEnumerator send(CMD_BASIC cmd)
	{
		string url = config.ip + "/chongwu_php/index.php";
		byte[] body = Encoding.UTF8.GetBytes(JsonWriter.Serialize(cmd));
		WWW www = new WWW(url, body);
		yield return www;

		if (!string.IsNullOrEmpty(www.error)) {
			print("php error cmd=" + cmd.cmdid + " " + www.error);
			Alert.show(115);
			yield break;
		}
		Dictionary<string, object> reply = JsonReader.Deserialize<Dictionary<string, object>>(www.text);
		int error = reply.ContainsKey("error") ? System.Convert.ToInt32(reply["error"]) : 0;
		if (error != 0) {
			Alert.show(error);
			yield break;
		}
		int cmdid = reply.ContainsKey("cmdid") ? System.Convert.ToInt32(reply["cmdid"]) : cmd.cmdid;
		System.Type type = typeof(CMD_RES_BASIC).Assembly.GetType("cmd_res_" + cmdid);
		CMD_RES_BASIC res;
		if (type != null) {
			res = (CMD_RES_BASIC)JsonReader.Deserialize(www.text, type);
		}
		else {
			res = new CMD_RES_BASIC();
		}
		res.cmdid = cmdid;
		publisher.publish(res);
	}
}
