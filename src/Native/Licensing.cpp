// The module's native half: the class Paderborner and the flat entry points that Module1 declares
// with DllImport("Licensing"). StandardLibrary.NativeObject is a std::string here; it is built with
// -D_GLIBCXX_USE_CXX11_ABI=0, whose std::string fits in the 28 bytes that the C# side gives it.
#include <ctime>
#include <new>
#include <string>

static_assert(sizeof(std::string) <= 28, "NativeObject is 28 bytes on the C# side");

class Paderborner
{
public:
    // Stamps the value with the current local time in asctime form, line end included.
    void Run()
    {
        std::time_t now = std::time(nullptr);
        std::tm local;
        char text[26];
        localtime_r(&now, &local);
        value = asctime_r(&local, text);
    }

    const std::string& Value() const
    {
        return value;
    }

private:
    std::string value;
};

static_assert(sizeof(Paderborner) <= 88, "Alabama allocates 88 bytes for a Paderborner");

// C++ cannot name functions new and delete, so these take those symbol names with asm labels.
extern "C" void* NewBlock(unsigned int size) __asm__("new");
extern "C" void DeleteBlock(void* block) __asm__("delete");

extern "C" void* NewBlock(unsigned int size)
{
    // Null on failure, which Alabama checks before building the object.
    return ::operator new(size, std::nothrow);
}

extern "C" void DeleteBlock(void* block)
{
    ::operator delete(block);
}

extern "C" Paderborner* ConstructPaderborner(Paderborner* p)
{
    return new (p) Paderborner();
}

extern "C" void DestroyPaderborner(Paderborner* p)
{
    p->~Paderborner();
}

extern "C" void RunPaderborner(Paderborner* p)
{
    p->Run();
}

extern "C" std::string* ReadPaderbornerValue(Paderborner* p, std::string* result)
{
    return new (result) std::string(p->Value());
}

extern "C" char* GetCString(std::string* s)
{
    return const_cast<char*>(s->c_str());
}

extern "C" void DestroyObject(std::string* s)
{
    using std::string;
    s->~string();
}

extern "C" std::string* AssignObjectFromChars(std::string* s, const char* chars)
{
    *s = chars;
    return s;
}

extern "C" std::string* ConstructObjectCopy(std::string* target, const std::string* source)
{
    return new (target) std::string(*source);
}
