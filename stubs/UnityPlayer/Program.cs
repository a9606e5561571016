// Unity 플레이어를 대신하는 콘솔 프로그램의 시작: 표준 입력의 명령을 한 줄씩 플레이어에 넘긴다
using System;

var player = new UnityPlayer(Console.Out);
string line;
while ((line = Console.ReadLine()) != null)
{
    player.Run(line);
}
