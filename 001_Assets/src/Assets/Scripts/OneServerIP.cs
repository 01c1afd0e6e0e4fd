/*
 * Holder for one server's address, port and display name.
 */
using UnityEngine;

public class OneServerIP {
	public string ip;
	public int port;
	public string name;
	
	public OneServerIP(string _ip,int _port,string _name){
		ip=_ip;
		port=_port;
		name=_name;
	}
}
