using System.IO;
using System.Security.Cryptography;
namespace UvctWdoJZUtpcVp33W{internal sealed partial class jhWuqa56irHX3WgVSb{
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public byte[]oaC0seX56J(MemoryStream c,byte[]e,bool f){
try{
string ivText=(string)grHOjC5CxS;
// When f is true, only the IV text is switched; the key is always the caller's e.
if(f)ivText=(string)ef3OCaTJcF;
byte[]key=e;
byte[]iv=new byte[XxwDpuja9HLjTZ9TxB5N(ivText)];
// The IV has one byte per character of ivText, each taken from the character at that index, so the
// IV length follows the text length.
for(int index=0;index<XxwDpuja9HLjTZ9TxB5N(ivText);index++)iv[index]=reNm2wjYugnrYumcECBN(IRMevLjYjh9mqnoZh2kS(ivText,index));
SymmetricAlgorithm algorithm=(SymmetricAlgorithm)K60yjCjYXdwvk7wgIhwH();
StO500jYHUH5HFm4uhCQ(algorithm,CipherMode.CBC);
ICryptoTransform transform=(ICryptoTransform)Yim8sBjY5rgqZ22YpFER(algorithm,key,iv);
MemoryStream output=new MemoryStream();
CryptoStream cryptoStream=new CryptoStream(output,transform,CryptoStreamMode.Write);
byte[]input=(byte[])xcu8GTjY8cGJDbBE2WPb(c);
NoI3Iqjas4QdCFhp8dRh(cryptoStream,input,0,input.Length);
SinS8YjYeiINOTyvnerp(cryptoStream);
byte[]result=(byte[])xcu8GTjY8cGJDbBE2WPb(output);
yyIYjIjaRsNtIUgDg5lg(output);
yyIYjIjaRsNtIUgDg5lg(cryptoStream);
return result;
}catch{return new byte[1];}
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public byte[]MPF0G8dOR3(byte[]c,byte[]e){
try{
string ivText=(string)grHOjC5CxS;
byte[]iv=new byte[XxwDpuja9HLjTZ9TxB5N(ivText)];
for(int index=0;index<XxwDpuja9HLjTZ9TxB5N(ivText);index++)iv[index]=reNm2wjYugnrYumcECBN(IRMevLjYjh9mqnoZh2kS(ivText,index));
SymmetricAlgorithm algorithm=(SymmetricAlgorithm)K60yjCjYXdwvk7wgIhwH();
StO500jYHUH5HFm4uhCQ(algorithm,CipherMode.CBC);
// This transform is built by a different call from the one the other three methods use.
ICryptoTransform transform=(ICryptoTransform)yYrooqjYAQ6fZEXpE7oX(algorithm,e,iv);
MemoryStream output=new MemoryStream();
CryptoStream cryptoStream=new CryptoStream(output,transform,CryptoStreamMode.Write);
byte[]input=c;
NoI3Iqjas4QdCFhp8dRh(cryptoStream,input,0,input.Length);
// This runs on the crypto stream before output is read, so anything it writes is in the result.
SinS8YjYeiINOTyvnerp(cryptoStream);
byte[]result=(byte[])xcu8GTjY8cGJDbBE2WPb(output);
yyIYjIjaRsNtIUgDg5lg(output);
yyIYjIjaRsNtIUgDg5lg(cryptoStream);
return result;
}catch{}
return new byte[1];
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public byte[]zgL0z5Xdoo(MemoryStream c,byte[]e){
try{
string ivText=(string)grHOjC5CxS;
byte[]iv=new byte[XxwDpuja9HLjTZ9TxB5N(ivText)];
for(int index=0;index<XxwDpuja9HLjTZ9TxB5N(ivText);index++)iv[index]=reNm2wjYugnrYumcECBN(IRMevLjYjh9mqnoZh2kS(ivText,index));
SymmetricAlgorithm algorithm=(SymmetricAlgorithm)K60yjCjYXdwvk7wgIhwH();
StO500jYHUH5HFm4uhCQ(algorithm,CipherMode.CBC);
ICryptoTransform transform=(ICryptoTransform)Yim8sBjY5rgqZ22YpFER(algorithm,e,iv);
MemoryStream output=new MemoryStream();
CryptoStream cryptoStream=new CryptoStream(output,transform,CryptoStreamMode.Write);
byte[]input=(byte[])xcu8GTjY8cGJDbBE2WPb(c);
NoI3Iqjas4QdCFhp8dRh(cryptoStream,input,0,input.Length);
SinS8YjYeiINOTyvnerp(cryptoStream);
byte[]result=(byte[])xcu8GTjY8cGJDbBE2WPb(output);
yyIYjIjaRsNtIUgDg5lg(output);
yyIYjIjaRsNtIUgDg5lg(cryptoStream);
return result;
}catch{return new byte[1];}
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public MemoryStream NBgO1GRuil(MemoryStream c,bool e){
try{
string keyText=(string)KbWObABMOM;
string ivText=(string)grHOjC5CxS;
// When e is true, both the key text and the IV text are swapped together.
if(e){keyText=(string)yZcOaSuxrp;ivText=(string)ef3OCaTJcF;}
byte[]key=new byte[XxwDpuja9HLjTZ9TxB5N(keyText)];
for(int index=0;index<XxwDpuja9HLjTZ9TxB5N(keyText);index++)key[index]=reNm2wjYugnrYumcECBN(IRMevLjYjh9mqnoZh2kS(keyText,index));
byte[]iv=new byte[XxwDpuja9HLjTZ9TxB5N(ivText)];
for(int index=0;index<XxwDpuja9HLjTZ9TxB5N(ivText);index++)iv[index]=reNm2wjYugnrYumcECBN(IRMevLjYjh9mqnoZh2kS(ivText,index));
SymmetricAlgorithm algorithm=(SymmetricAlgorithm)K60yjCjYXdwvk7wgIhwH();
StO500jYHUH5HFm4uhCQ(algorithm,CipherMode.CBC);
ICryptoTransform transform=(ICryptoTransform)Yim8sBjY5rgqZ22YpFER(algorithm,key,iv);
MemoryStream output=new MemoryStream();
CryptoStream cryptoStream=new CryptoStream(output,transform,CryptoStreamMode.Write);
byte[]input=(byte[])xcu8GTjY8cGJDbBE2WPb(c);
NoI3Iqjas4QdCFhp8dRh(cryptoStream,input,0,input.Length);
SinS8YjYeiINOTyvnerp(cryptoStream);
yyIYjIjaRsNtIUgDg5lg(output);
yyIYjIjaRsNtIUgDg5lg(cryptoStream);
return output;
}catch{return null;}
}
}}
